/*
 * Plays rounds through Game and checks the end screen: the score report, the top label, the ads,
 * rate, gift, remove-ads and prize banners, coin rewards, the free gift timer, prize draws and the
 * shared picture. Each test calls Game.Start, then Game.Round, and then either issues clicks and
 * frame waits through Game.Do or calls endPanel.Show directly to draw the banners again. State is
 * set up and read back through PlayerPrefs, GameManager.Coin and Game.Label.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EndTests
{
	[Fact]
	public void TheEndScreenSendsRatesEarnsRanksAndShares()
	{
		Game.Start();
		PlayerPrefs.SetInt("appraise", 1);
		// A round scoring 2 is expected to show TOP 2 and later to report the score 2 to the
		// leaderboard.
		Game.Round(2);
		Assert.Equal("TOP 2", Game.Label("UI/End/Top"));
		Assert.True(Game.Shown("UI/End/BannerAds"));
		// The photo texture must be as wide as the screen, 320 in these stubs.
		Assert.Equal(UnityEngine.Screen.width, GameObject.Find("UI/End/Photo").GetComponent<UITexture>().mainTexture.width);
		Game.Do("frames 30");
		string log = Game.Log();
		Assert.Contains("GC_ReportGameScore 2", log);
		Assert.Contains("Sound UIBanner", log);

		Game.Do("click UI/End/BannerAds/Ads");
		Assert.Equal(22, GameManager.Coin);
		Assert.Equal("Earn 20", Game.Label("UI/End/BannerAds/Label"));
		Game.Do("click UI/End/Rank");
		Assert.True(int.Parse(System.Text.RegularExpressions.Regex.Match(Game.Log(), "GC_ShowLeaderboard best (\\d+)").Groups[1].Value) >= 2);
		Game.Do("click UI/End/Share");
		Assert.Contains("Top is 2\" https://play.google.com/store/apps/details?id=com.meltavik.squashybug picture found", Game.Log());
		byte[] png = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Share.png"));
		// Bytes 16 to 23 are the IHDR width and height in big-endian order: 0,0,1,64 is 1*256+64 =
		// 320 and 0,0,1,224 is 1*256+224 = 480, the stub screen size.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 1, 64, 0, 0, 1, 224 }, new[] { png[0], png[1], png[2], png[3], png[16], png[17], png[18], png[19], png[20], png[21], png[22], png[23] });

		PlayerPrefs.SetInt("appraise", 0);
		// Show is called again until the rate banner comes up, since with appraise at 0 a Show
		// call may give either the rate banner or the ads banner.
		while (!Game.Shown("UI/End/BannerRate"))
			Game.Manager.endPanel.Show();
		Assert.False(Game.Shown("UI/End/BannerAds"));
		Game.Do("click UI/End/BannerRate/Rate");
		Assert.Contains("OpenURL", Game.Log());
		Assert.False(Game.Shown("UI/End/BannerRate/Rate"));
		Assert.Equal(1, PlayerPrefs.GetInt("appraise"));
	}

	[Fact]
	public void BannersFollowTheRateGiftAndPrizeRules()
	{
		Game.Start();
		Game.Round(0);
		Game.Manager.SetLastFreeSpinDateAsNow();
		// One coin short of the draw price, so the prize banner must never appear.
		GameManager.Coin = GameManager.mGachaGold - 1;
		bool sawGift = false, sawRemoveAds = false;
		for (int i = 0; i < 40; i++)
		{
			Game.Manager.endPanel.Show();
			Assert.False(Game.Shown("UI/End/BannerPrize"));
			Assert.False(Game.Shown("UI/End/BannerGift/Gift"));
			// On every Show exactly one of gift and remove-ads and exactly one of rate and ads
			// must be up, and the 40 tries are expected to show each of the first pair at least
			// once.
			Assert.NotEqual(Game.Shown("UI/End/BannerGift"), Game.Shown("UI/End/BannerRemoveAds"));
			Assert.NotEqual(Game.Shown("UI/End/BannerRate"), Game.Shown("UI/End/BannerAds"));
			sawGift |= Game.Shown("UI/End/BannerGift");
			sawRemoveAds |= Game.Shown("UI/End/BannerRemoveAds");
		}
		Assert.True(sawGift && sawRemoveAds);

		// With enough coins for a draw, VIP set and more characters unlocked, each Show must give
		// the prize banner and never the rate or remove-ads banners.
		GameManager.Coin = GameManager.mGachaGold;
		PlayerPrefs.SetInt(CommonEnum.meltavik_vip, 1);
		Game.Manager.UnLockCharacterById("002");
		Game.Manager.UnLockCharacterById("003");
		for (int i = 0; i < 20; i++)
		{
			Game.Manager.endPanel.Show();
			Assert.True(Game.Shown("UI/End/BannerPrize"));
			Assert.False(Game.Shown("UI/End/BannerRate"));
			Assert.False(Game.Shown("UI/End/BannerRemoveAds"));
		}
	}

	[Fact]
	public void TheFreeGiftPaysOnceAndRestartsTheTimer()
	{
		Game.Start();
		Game.Round(0);
		Game.Do("click UI/End/BannerGift/Gift", "click UI/Gift/Open", "frames 40");
		// After 40 frames the box is expected to be open but the coins not yet paid, and ten
		// frames later the gift pays exactly mGachaGold.
		Assert.False(Game.Shown("PrizeBoxAnchor/PrizeBox"));
		Assert.True(Game.Shown("PrizeBoxAnchor/BoxEffect"));
		Assert.Equal(0, GameManager.Coin);
		Game.Do("frames 10");
		Assert.Equal(GameManager.mGachaGold, GameManager.Coin);
		Assert.Equal(GameManager.mGachaGold.ToString(), Game.Label("UI/Gift/Content/Coins"));

		Game.Do("click UI/Gift/Play");
		// Collecting the gift restarts a six-hour wait.
		Assert.Equal("FREE GIFT IN TIME 6 H 0 M", Game.Manager.endPanel.giftLable.text);
		Assert.False(Game.Shown("UI/End/BannerGift/Gift"));

		// A last spin 6 h minus 5 min ago leaves 6 h - 5 h 55 m = 5 minutes, which the label shows
		// without hours.
		PlayerPrefs.SetString("LastFreeSpinDate", DateTime.Now.AddHours(-6).AddMinutes(5).Ticks.ToString());
		Assert.Equal(5, Math.Round(Game.Manager.GetTimeToNextSpin().TotalMinutes));
		Game.Manager.endPanel.Show();
		Assert.Equal("FREE GIFT IN TIME 5 M", Game.Manager.endPanel.giftLable.text);

		// Seven hours back is past the six-hour wait, so the gift can be opened again.
		PlayerPrefs.SetString("LastFreeSpinDate", DateTime.Now.AddHours(-7).Ticks.ToString());
		Game.Manager.endPanel.Show();
		Game.Do("click UI/End/BannerGift/Gift", "click UI/Gift/Open", "click UI/Gift/Open", "frames 50");
		Assert.InRange(GameManager.Coin, 120, 144);
	}

	[Fact]
	public void ADrawUnlocksALockedCharacterForItsPrice()
	{
		Game.Start();
		Game.Round(0);
		// Enough for one draw but not two: after the first draw the balance is mGachaGold - 1, so
		// the second Draw click unlocks nothing.
		GameManager.Coin = 2 * GameManager.mGachaGold - 1;
		Game.Manager.endPanel.Show();
		Game.Do("click UI/End/BannerPrize/Draw", "click UI/Prize/Draw");
		Assert.Equal(GameManager.mGachaGold - 1, GameManager.Coin);
		Assert.Equal(2, Game.Manager.GetUnlockCharacterNum());
		Assert.Contains(Game.Label("UI/Prize/Prize"), new[] { "Ladybug", "Beetle", "Moth", "Firefly" });
		Assert.Equal(GameManager.mGachaGold - 1, PlayerPrefs.GetInt("Coin"));

		Game.Do("click UI/Prize/Draw");
		Assert.Equal(2, Game.Manager.GetUnlockCharacterNum());
		// With two of five unlocked only three locked characters remain, so four draws from 10
		// prices are expected to spend three and leave 7.
		GameManager.Coin = 10 * GameManager.mGachaGold;
		for (int i = 0; i < 4; i++)
			Game.Do("click UI/Prize/Draw");
		Assert.Equal(7 * GameManager.mGachaGold, GameManager.Coin);
		Assert.Contains("Sound UIGetWing", Game.Log());
		Game.Do("click UI/Prize/Close");
		Assert.True(Game.Shown("UI/End"));
	}
}
