/*
 * Holds the game's shared state in statics (coins, scores, the chosen character) and in
 * characterData. Awake loads that state from PlayerPrefs, and only SaveData writes it back. Start
 * opens the menu, fades the black screen and wires the HUD's left and right objects to the player.
 * The panels then call back into GameStart, PreRevive, PreGameOver and UpdateCoin. Awake reads
 * characterPanel, so that field must be set before the object wakes.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if more than one manager wakes, the last one wins.
	/// </summary>
	public static GameManager Instance;

	public static string mCurrentCharId="001";
	public static int Coin;
	public static int Score;
	public static int HighScore;
	public static int GameCount;
	// The price of one draw; the first free gift pays exactly this much.
	public static int mGachaGold=100;

	public GameTheme mGameTheme;
	public string newCharId;
	// Character id -> "True" when unlocked, "False" when locked.
	public Hashtable characterData=new Hashtable();

	public MenuPanel menuPanel;
	public GamePanel gamePanel;
	public EndPanel endPanel;
	public CharacterPanel characterPanel;
	public RevivePanel revivePanel;
	public PrizePanel prizePanel;
	public GiftPanel giftPanel;
	public PausePanel pausePanel;
	public SettingPanel settingPanel;

	public PlayerControl player;
	public GameObject spawner;
	public GameObject buttonLeft;
	public GameObject buttonRight;

	private const string vipProductId="com.meltavik.squashybug.ghskyvip";
	private const int hoursBetweenFreeGifts=6;

	void Awake () {
		Instance=this;
		Coin=PlayerPrefs.GetInt("Coin",0);
		HighScore=PlayerPrefs.GetInt("HighScore",0);
		mCurrentCharId=PlayerPrefs.GetString("CurrentCharId","001");
		for(int i=0;i<characterPanel.playerPrefabs.Count;i++){
			string id=characterPanel.playerPrefabs[i].id;
			// With nothing saved, the first character in playerPrefabs is unlocked ("True") and
			// every other one is locked.
			characterData[id]=PlayerPrefs.GetString("Character"+id,i==0?"True":"False");
		}
	}

	void Start () {
		SDKManager.Instance.InitSDK();
		menuPanel.Show();
		BlackFade blackFade=FindObjectOfType<BlackFade>();
		if(blackFade){
			blackFade.Fade();
		}
		// The lambdas read the player field when a press arrives, not when they are hooked.
		UIEventListener.Get(buttonLeft).onPress=(go,isDown)=>player.TurnLeft(isDown);
		UIEventListener.Get(buttonRight).onPress=(go,isDown)=>player.TurnRight(isDown);
	}

	public void SaveData(){
		PlayerPrefs.SetInt("Coin",Coin);
		PlayerPrefs.SetInt("HighScore",HighScore);
		PlayerPrefs.SetString("CurrentCharId",mCurrentCharId);
		foreach(DictionaryEntry character in characterData){
			PlayerPrefs.SetString("Character"+character.Key,character.Value.ToString());
		}
		PlayerPrefs.Save();
	}

	public void GameStart(){
		menuPanel.Hide();
		Score=0;
		gamePanel.Show();
		player.gameObject.SetActive(true);
		spawner.SetActive(true);
		player.InitShadow();
	}

	public int GetUnlockCharacterNum(){
		int count=0;
		foreach(object unlocked in characterData.Values){
			if(unlocked.ToString().Equals("True")){
				count++;
			}
		}
		return count;
	}

	public void UnLockCharacterById(string id){
		characterData[id]="True";
	}

	public void UpdateCoin(int count){
		// Not saved here; only SaveData persists the new total.
		Coin+=count;
	}

	public void GameReset(){
		Time.timeScale=1;
		Score=0;
		// If the reloaded level's manager wakes, Awake reads Coin back from PlayerPrefs, so coins
		// not yet passed through SaveData are replaced by the saved count.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void PreRevive(){
		revivePanel.Show();
	}

	public void PreGameOver(){
		GameCount++;
		// GameOver runs one second later, called by name.
		Invoke("GameOver",1f);
	}

	private void GameOver(){
		gamePanel.Hide();
		endPanel.Show();
	}

	public void PurchaseVIP(){
		SDKManager.Instance.Purchase(vipProductId,true);
	}

	public void PurchaseVIPOK(string iapId){
		SDKManager.Instance.HideBanner();
		PlayerPrefs.SetInt(CommonEnum.meltavik_vip,1);
		PlayerPrefs.Save();
		// With the purchase done, the end panel's remove-ads banner is hidden for good.
		endPanel.bannerRemoveAds.SetActive(false);
	}

	public void CaptureScreen(UITexture photo){
		CaptureCam.Instance.Capture();
		CaptureCam.Instance.WriteCapture("Share.png",photo);
	}

	public void SetLastFreeSpinDateAsNow(){
		PlayerPrefs.SetString("LastFreeSpinDate",DateTime.Now.Ticks.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns zero when no spin was ever saved. Otherwise it returns the rest of the six-hour
	/// wait: saved at 10:00, checked at 13:00, it gives 3 hours. The value is negative once the
	/// wait is over.
	/// </summary>
	public TimeSpan GetTimeToNextSpin(){
		string lastSpin=PlayerPrefs.GetString("LastFreeSpinDate",string.Empty);
		if(lastSpin.Equals(string.Empty)){
			return TimeSpan.Zero;
		}
		return new DateTime(long.Parse(lastSpin)).AddHours(hoursBetweenFreeGifts)-DateTime.Now;
	}
}
