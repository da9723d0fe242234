public class CommonEnum
{
	public const string meltavik_vip = "meltavik_vip";
}

// The index of each theme's shadow sprites.
public enum GameTheme
{
	ThemeCommon,
	ThemeChristmas,
	ThemeDesert,
	ThemeBeach1,
	ThemeBeach2,
	ThemeFootBall
}

// The index of each sound in SoundManager.sounds.
public enum GameSoundType
{
	ClickButton,
	UIScrollTap,
	UIGetWing,
	UIGachaResult,
	UIBanner,
	UIOpenGift,
	PlayerDie
}
