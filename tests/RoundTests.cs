/*
 * Plays rounds through Game's typed commands and checks the HUD, end, revive, pause and tutorial
 * screens and the saved best score. Each test calls Game.Start first, so the data folder, game
 * count, paid products and log begin fresh. The assembly turns off test parallelization, so the
 * tests run one at a time. Most rounds come from Game.Round, which touches numbered coins, dies on
 * a spawned body's foot and waits 60 frames. A Replay click plus two frames lets the reset settle
 * before the next Play click.
 */
using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void ARoundRunsFromPlayToTheEndScreen()
	{
		Game.Start();
		Game.Do("click UI/Menu/Play");
		Assert.Equal("TOP 0", Game.Label("UI/HUD/Top"));
		Assert.True(Game.Shown("UI/HUD/Tutorial"));
		Assert.False(Game.Shown("UI/Menu"));
		// The first play asks for no banner ad; the Play after the replay does, as the last
		// assertion checks.
		Assert.DoesNotContain("AD_ShowBanner", Game.Log());

		Game.Do("press UI/HUD/Left", "frames 30", "release UI/HUD/Left");
		// Holding Left for 30 frames has to move the bug past x = -1 and turn it to face left.
		Assert.True(Game.Manager.player.transform.position.x < -1);
		Assert.False(Game.Manager.player.facingRight);
		Game.Do("press UI/HUD/Right", "frames 60", "release UI/HUD/Right");
		Assert.True(Game.Manager.player.facingRight);

		Game.Do("touch Pickups/Coin1", "touch Pickups/Gift");
		// One coin and the gift give a HUD score of 2 but a coin total of 6, so the score and the
		// coin counter rise by different amounts.
		Assert.Equal("2", Game.Label("UI/HUD/Score"));
		Assert.Equal(6, GameManager.Coin);

		string foot = Game.Foot();
		Game.Do("frames 30");
		// The first part of the foot path is the body's clone name, and 30 frames later the body
		// must still be right of x = -6.
		Assert.True(GameObject.Find(foot.Split('/')[0]).transform.position.x > -6);
		// Emptying the log here means the next check sees only what the touch produced.
		Game.Log();
		Game.Do("touch " + foot);
		Assert.Contains("Sound PlayerDie", Game.Log());
		Assert.True(Game.Shown("Blood(Clone)"));
		// The end screen waits; it only appears after the 60 frames that follow.
		Assert.False(Game.Shown("UI/End"));
		Game.Do("frames 60");
		Assert.Equal("2", Game.Label("UI/End/Score"));
		Assert.Equal("TOP 2", Game.Label("UI/End/Top"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
		Assert.False(Game.Shown("UI/HUD"));

		Game.Do("click UI/End/Replay");
		// Replay goes through a black fade that is gone within 60 frames, and the coin total of 6
		// survives it.
		Assert.True(Game.Shown("BlackFade/Background"));
		Game.Do("frames 60");
		Assert.False(Game.Shown("BlackFade/Background"));
		Assert.True(Game.Shown("UI/Menu"));
		Assert.Equal(6, GameManager.Coin);
		Game.Do("click UI/Menu/Play");
		Assert.Equal("TOP 2", Game.Label("UI/HUD/Top"));
		Assert.Contains("AD_ShowBanner", Game.Log());
	}

	[Fact]
	public void ARevivedBugBlinksAndIsUntouchableForThreeSeconds()
	{
		Game.Start();
		// A best of 1 is set before the round, so the three points that follow beat it and the
		// revive screen opens in place of the end screen.
		GameManager.HighScore = 1;
		Game.Round(3);
		Assert.True(Game.Shown("UI/Revive"));
		Assert.False(Game.Manager.player.gameObject.activeSelf);

		Game.Do("click UI/Revive/Ads");
		Assert.False(Game.Shown("UI/Revive"));
		SpriteRenderer sprite = Game.Manager.player.GetComponent<SpriteRenderer>();
		bool wasShown = sprite.enabled;
		Game.Do("frames 7");
		// After 7 frames the sprite's enabled flag has flipped, which is the blink.
		Assert.NotEqual(wasShown, sprite.enabled);
		// Touching a foot while blinking must not end the round, so the bug is still active 150
		// frames later.
		Game.Do("touch " + Game.Foot(), "frames 150");
		Assert.True(Game.Manager.player.gameObject.activeSelf);

		// Once 30 more frames pass, a foot ends the round, and the blink leaves the sprite shown.
		Game.Do("frames 30", "touch " + Game.Foot(), "frames 60");
		Assert.True(sprite.enabled);
		Assert.True(Game.Shown("UI/End"));
	}

	[Fact]
	public void ThereIsOneReviveOnlyWithABestAnAdAndThreePoints()
	{
		Game.Start();
		// With no best yet, three points go straight to the end screen.
		Game.Round(3);
		Assert.True(Game.Shown("UI/End"));

		Game.Do("click UI/End/Replay", "frames 2");
		// Two points against a best of 3 also give no revive.
		Game.Round(2);
		Assert.True(Game.Shown("UI/End"));

		Game.Do("click UI/End/Replay", "frames 2");
		Game.Round(3);
		Game.Do("click UI/Revive/Close", "frames 60");
		Assert.True(Game.Shown("UI/End"));
		// Three rounds were played, so the game count is 3.
		Assert.Equal(3, GameManager.GameCount);
	}

	[Fact]
	public void TheBestScoreOnlyRises()
	{
		Game.Start();
		Game.Round(2);
		Game.Do("click UI/End/Replay", "frames 2");
		Game.Round(1);
		Assert.Equal("TOP 2", Game.Label("UI/End/Top"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void TheTutorialShowsUntilDismissedAndOnlyUnderABestOfFive()
	{
		Game.Start();
		// A best of 5 hides the tutorial.
		GameManager.HighScore = 5;
		Game.Do("click UI/Menu/Play");
		Assert.False(Game.Shown("UI/HUD/Tutorial"));

		Game.Start();
		Game.Do("click UI/Menu/Play", "click UI/HUD/Tutorial");
		Assert.False(Game.Shown("UI/HUD/Tutorial"));
		// A reset and a new Play must not bring back the dismissed tutorial.
		Game.Manager.GameReset();
		Game.Do("frames 2", "click UI/Menu/Play");
		Assert.False(Game.Shown("UI/HUD/Tutorial"));
	}

	[Fact]
	public void PauseStopsTimeAndResumesAfterThreeRealSeconds()
	{
		Game.Start();
		Game.Do("click UI/Menu/Play", "click UI/HUD/Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("AD_ShowInterstitial", Game.Log());
		// The countdown starts at 3 and keeps time stopped until it has passed 1.
		Game.Do("click UI/Pause/Resume");
		Assert.Equal("3", Game.Label("UI/Pause/Count"));
		Game.Do("frames 61");
		Assert.Equal("2", Game.Label("UI/Pause/Count"));
		Game.Do("frames 60");
		Assert.Equal("1", Game.Label("UI/Pause/Count"));
		Assert.Equal(0, Time.timeScale);
		Game.Do("frames 61");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Shown("UI/Pause"));
	}

	[Fact]
	public void AGroundTileNumbered019To022SwitchesTheSkin()
	{
		Game.Start();
		Game.Do("click UI/Menu/Play", "frames 130");
		PlayerControl player = Game.Manager.player;
		// Spawner enemy 1 is placed on the bug, and its clone's name carries the number 019.
		GameObject body = UnityEngine.Object.Instantiate(Game.Manager.spawner.GetComponent<Spawner>().enemies[1], player.transform.position, Quaternion.identity);
		Assert.Equal("Body019(Clone)", body.name);
		Game.Do("press UI/HUD/Left");
		SwitchSkins skins = player.GetComponent<SwitchSkins>();
		Assert.Same(skins.skins[3], player.GetComponent<Animator>().runtimeAnimatorController);
	}
}
