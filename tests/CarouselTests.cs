/*
 * Drives the character carousel through Game's scripted commands and checks the name and count
 * labels, the scales of the cloned models, the sounds in the log and the saved preferences. Each
 * test starts with Game.Start, then issues clicks on object paths and horizontal drags, and reads
 * the results back through Game.Label, Game.Shown, Game.Log and PlayerPrefs. Paid unlocks and
 * restores depend only on which product ids the test has put into SdkBridge.paidProducts.
 */
using UnityEngine;
using Xunit;

public class CarouselTests
{
	/// <summary>
	/// Finds model number index by the name Instantiate gave it, so the lookup fails for any model
	/// that was not cloned under the panel's anchor.
	/// </summary>
	static Transform Model(int index)
	{
		return Game.Manager.characterPanel.characterAnchor.Find("Character" + index + "(Clone)");
	}

	[Fact]
	public void TheCarouselSelectsBuysAndChoosesACharacter()
	{
		Game.Start();
		Game.Do("click UI/Menu/Characters");
		Assert.Equal("Bug", Game.Label("UI/Characters/Name"));
		Assert.Equal("1/5", Game.Label("UI/Characters/Count"));
		// The selected model is expected at 1.2 and the others at 0.6, twice as large.
		Assert.Equal(1.2f, Model(1).localScale.x, 3);
		Assert.True(Model(1).Find("mesh").GetComponent<Animator>().enabled);
		Assert.Equal(0.6f, Model(2).localScale.x, 3);

		Game.Do("drag -60");
		Assert.Equal("Ladybug", Game.Label("UI/Characters/Name"));
		Assert.Equal("100", Game.Label("UI/Characters/Play/Price/Label"));
		Assert.Contains("Sound UIScrollTap", Game.Log());
		Game.Do("click UI/Characters/Play");
		Assert.Contains("Sound UIGetWing", Game.Log());
		Assert.Equal("1/5", Game.Label("UI/Characters/Count"));

		// The five Ads clicks must leave exactly 100 coins, the price shown for Ladybug, which is
		// why the balance reads 0 after the purchase.
		for (int i = 0; i < 5; i++)
			Game.Do("click UI/Characters/Ads");
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
		Game.Do("click UI/Characters/Play");
		Assert.Contains("Sound UIGachaResult", Game.Log());
		Assert.Equal("2/5", Game.Label("UI/Characters/Count"));
		Assert.True(Game.Shown("UI/Characters/UnlockEffect"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("True", PlayerPrefs.GetString("Character002"));

		Game.Do("click UI/Characters/Play", "frames 2");
		Assert.Equal("002", PlayerPrefs.GetString("CurrentCharId"));
		Assert.True(Game.Shown("UI/Menu"));
		Game.Do("click UI/Menu/Characters", "click UI/Characters/Play");
		Assert.True(Game.Shown("UI/Menu"));
	}

	[Fact]
	public void SwipesMoveByOneAndStopAtBothEnds()
	{
		Game.Start();
		Game.Do("click UI/Menu/Characters", "drag 60");
		Assert.Equal("Bug", Game.Label("UI/Characters/Name"));
		// A drag of 20 is expected to be too short to move the selection, so Ladybug stays
		// selected.
		Game.Do("drag -60", "drag 20");
		Assert.Equal("Ladybug", Game.Label("UI/Characters/Name"));
		// From Ladybug, the second of five, four more swipes would pass the end, so landing on
		// Firefly with the anchor x at -2.8 shows the carousel stops at the last character.
		Game.Do("drag -60", "drag -60", "drag -60", "drag -60");
		Assert.Equal("Firefly", Game.Label("UI/Characters/Name"));
		Assert.Equal(-2.8f, Game.Manager.characterPanel.characterAnchor.position.x, 3);
	}

	[Fact]
	public void PurchasesAndRestoresUnlockOnlyWhenBillingSaysPaid()
	{
		Game.Start();
		Game.Do("click UI/Menu/Characters", "drag -60", "drag -60", "drag -60", "drag -60");
		Assert.False(Game.Shown("UI/Characters/Ads"));
		Game.Do("click UI/Characters/Purchase");
		Assert.Equal("1/5", Game.Label("UI/Characters/Count"));

		SdkBridge.paidProducts.Add("com.meltavik.squashybug.character005");
		Game.Do("click UI/Characters/Purchase");
		Assert.Equal("2/5", Game.Label("UI/Characters/Count"));
		Assert.Equal(1, PlayerPrefs.GetInt(CommonEnum.meltavik_vip));

		Game.Start();
		Game.Do("click UI/Menu/RemoveAds", "click UI/Menu/Settings", "click UI/Settings/Restore");
		Assert.Equal(0, PlayerPrefs.GetInt(CommonEnum.meltavik_vip));
		SdkBridge.paidProducts.Add(Game.VipProduct);
		Game.Do("click UI/Settings/Close", "click UI/Menu/RemoveAds");
		Assert.Equal(1, PlayerPrefs.GetInt(CommonEnum.meltavik_vip));
		SdkBridge.paidProducts.Add("com.meltavik.squashybug.character004");
		Game.Do("click UI/Menu/Settings", "click UI/Settings/Restore");
		Assert.Equal("True", Game.Manager.characterData["004"]);
		Assert.Equal("False", Game.Manager.characterData["005"]);
	}
}
