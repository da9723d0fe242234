/*
 * Builds the end-of-run screen. Show resets all five banners, records the score and high score,
 * and then decides which banners slide in. UpdateRateBanner has to run before UpdateAdsBanner,
 * because the ads banner is withheld whenever the rate banner shows. The gift check either shows
 * the gift banner or falls back to a remove-ads banner, and the prize banner depends only on
 * coins. The button handlers hide this panel and open another, or pass the request to SDKManager.
 */
using UnityEngine;

public class EndPanel : MonoBehaviour {
	public GameObject bannerAds;
	public GameObject bannerGift;
	public GameObject bannerPrize;
	public GameObject bannerRate;
	public GameObject bannerRemoveAds;

	public UILabel scoreLabel;
	public UILabel highscoreLabel;
	public GameObject giftButton;
	public GameObject adsButton;
	public GameObject rateButton;
	public UILabel giftLable;
	public UILabel prizeLable;
	public UILabel adsLabel;
	public UILabel rateLabel;

	private bool showAds;
	private bool showPrize;
	private bool showGift;
	private bool showRate;
	
	// 截分享图，加载到UITexture上
	public UITexture sharePhoto;
	
	void Start () {
	}

	public void Show(){
		SDKManager.Instance.HideBanner();
		bannerAds.SetActive(false);
		bannerGift.SetActive(false);
		bannerPrize.SetActive(false);
		bannerRate.SetActive(false);
		bannerRemoveAds.SetActive(false);
		
		GameManager.Instance.CaptureScreen(sharePhoto);
		
		// Each banner is parked off-screen at x -1500 before activation, so its TweenPosition
		// slides it in from that point.
		bannerAds.transform.position=new Vector3(-1500,bannerAds.transform.position.y);
		bannerGift.transform.position=new Vector3(-1500,bannerGift.transform.position.y);
		bannerPrize.transform.position=new Vector3(-1500,bannerPrize.transform.position.y);
		bannerRate.transform.position=new Vector3(-1500,bannerRate.transform.position.y);
		bannerRemoveAds.transform.position=new Vector3(-1500,bannerRemoveAds.transform.position.y);
		
		gameObject.SetActive(true);
		
		scoreLabel.text=GameManager.Score+string.Empty;
		// A new best is stored in PlayerPrefs before the leaderboard call and the TOP label read
		// it.
		if(GameManager.Score>GameManager.HighScore){
			GameManager.HighScore=GameManager.Score;
			PlayerPrefs.SetInt("HighScore",GameManager.HighScore);
		}
		SDKManager.Instance.SendLeaderboard("YOUR_LEADERBOARD_ID",GameManager.HighScore);
		highscoreLabel.text="TOP "+GameManager.HighScore;
		
		// The rate decision has to come first, since UpdateAdsBanner reads showRate.
		UpdateRateBanner();
		UpdateAdsBanner();
		UpdateGiftBanner();
		UpdatePrizeBanner();
		
		
		GameManager.Instance.SaveData();
	}
	
	private void UpdateRateBanner(){
		// Shows only when the game has not been rated, fewer than 3 characters are unlocked, and a
		// roll of 0..9 comes up 0, 1 or 2, which is a 30% chance.
		if(PlayerPrefs.GetInt("appraise")==0 && Random.Range(0,10)<3 && GameManager.Instance.GetUnlockCharacterNum()<3){
			showRate=true;
		}else{
			showRate=false;
		}
		rateLabel.text="Rate Us";
		
		if(showRate){
			bannerRate.GetComponent<TweenPosition>().Reset();
			bannerRate.GetComponent<TweenPosition>().enabled=true;
			bannerRate.SetActive(true);
		}
	}
	
	private void UpdateAdsBanner(){
		if(CanPlayAds() && !showRate){
			showAds=true;
			adsButton.SetActive(true);
		}else{
			showAds=false;
		}
		
		adsLabel.text="Earn Coin";

		if(showAds){
			bannerAds.GetComponent<TweenPosition>().Reset();
			bannerAds.GetComponent<TweenPosition>().enabled=true;
			bannerAds.SetActive(true);
		}
		
	}
	
	private void UpdateGiftBanner(){
		System.TimeSpan span=GameManager.Instance.GetTimeToNextSpin();
		bool showSpin=true;
		string spinString=string.Empty;
		if(span.TotalSeconds>0){
			showSpin=false;
			// Adding a minute rounds the countdown up: 59 seconds shows "1 M" instead of "0 M",
			// and 1 h 59 m 30 s shows "2 H 0 M".
			span+=new System.TimeSpan(0,1,0);

			if(span.Hours>0){
				spinString=string.Format("FREE GIFT IN TIME {0} H {1} M",span.Hours,span.Minutes);
			}else{
				spinString=string.Format("FREE GIFT IN TIME {0} M",span.Minutes);
			}
			// While the gift is still on cooldown, its banner still appears 3 times in 5 as a
			// reminder.
			if(Random.Range(0,5)<3){showGift=true;}else{showGift=false;}
		}else{
			showSpin=true;
			spinString="Free Gift";
			showGift=true;
		}
		giftButton.SetActive(showSpin);
		giftLable.text=spinString;
		if(showGift){
			bannerGift.GetComponent<TweenPosition>().Reset();
			bannerGift.GetComponent<TweenPosition>().enabled=true;
			bannerGift.SetActive(true);
		}else{
			// When the gift banner is skipped, the remove-ads banner takes its slot for players
			// without VIP.
			if(PlayerPrefs.GetInt(CommonEnum.meltavik_vip,0)==0){
				bannerRemoveAds.GetComponent<TweenPosition>().Reset();
				bannerRemoveAds.GetComponent<TweenPosition>().enabled=true;
				bannerRemoveAds.SetActive(true);
			}
		}	
	}
	
	private void UpdatePrizeBanner(){
		// The prize banner appears once coins cover the mGachaGold cost.
		if(GameManager.Coin>=GameManager.mGachaGold){
			showPrize=true;
		}else{
			showPrize=false;
		}
		
		prizeLable.text="Win A Character";
		
		if(showPrize){
			bannerPrize.GetComponent<TweenPosition>().Reset();
			bannerPrize.GetComponent<TweenPosition>().enabled=true;
			bannerPrize.SetActive(true);
		}
	}

	private void BannerAnimFinish(){
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIBanner);
	}
	
	private bool CanPlayAds(){
		return SDKManager.Instance.CanPlayVideoAd();
	}
	
	public void PlayAdsSuccess(){
		GameManager.Instance.UpdateCoin(20);
		// After a rewarded video, the label shows the 20 coins granted and the button is hidden so
		// it cannot be used twice.
		adsLabel.text="Earn "+20;
		adsButton.SetActive(false);
		GameManager.Instance.SaveData();
	}

	public void Hide () {
		this.gameObject.SetActive(false);
	}


	public void BtnGameReplay(){

		this.Hide();
		GameManager.Instance.GameReset();
	}
	
	public void ButtonGacha(){
		this.Hide();
		GameManager.Instance.prizePanel.Show();
	}
	
	public void ButtonGift(){
		this.Hide();
		GameManager.Instance.giftPanel.Show();
	}
	
	public void ButtonAds(){
		SDKManager.Instance.UmengGameEvent("BtnAds");
		SDKManager.Instance.PlayVideoAd(0);
	}
	
	public void BtnRate(){
		SDKManager.Instance.UmengGameEvent("BtnRate");
		SDKManager.Instance.RateGame();
		rateButton.SetActive(false);
		// Setting "appraise" to 1 keeps the rate banner from showing again.
		PlayerPrefs.SetInt("appraise",1);
		PlayerPrefs.Save();
	}
	
	public void ButtonRank(){
		SDKManager.Instance.ShowLeaderboards();
	}
	
	public void ButtonShare(){

		string shareUrl="https://play.google.com/store/apps/details?id=com.meltavik.squashybug";
		// The picture is read from persistentDataPath as Share.png.
		string picPath =System.IO.Path.Combine (Application.persistentDataPath,"Share.png");
		SDKManager.Instance.DF_ShareWithPic("Squashy Bugs! Top is "+GameManager.HighScore,shareUrl,picPath);
	}

	public void RemoveAds(){
		GameManager.Instance.PurchaseVIP();
	}
}
