/*
 * Plays the free gift reveal. The box opens, a splash follows 0.8 seconds later, and then coins
 * are awarded and the spin cooldown restarts. OnEnable returns the panel to its unopened state for
 * each visit.
 */
using UnityEngine;

public class GiftPanel : MonoBehaviour {

	public GameObject prizeLight;
	public GameObject prizeBoxAncthor;
	public GameObject effect;
	public PrizeBox prizeBox;
	public GameObject BtnPre;
	public GameObject BtnBehind;
	public GameObject giftContent;

	public UILabel giftLabel;
	public UILabel buttomTip;
	public TweenAlpha splash;

	// Use this for initialization
	void Start () {
	}
	
	public void Show () {
		this.gameObject.SetActive(true);
	}

	public void Hide (){
		this.gameObject.SetActive(false);
	}

	void OnEnable(){
		effect.SetActive(false);
		prizeBox.gameObject.SetActive(true);
		prizeLight.SetActive(true);
		prizeBoxAncthor.SetActive(true);
		giftContent.SetActive(false);
		splash.enabled=false;
		splash.gameObject.SetActive(false);
		
		BtnPre.SetActive(true);
		BtnBehind.SetActive(false);
		buttomTip.gameObject.SetActive(false);
	}
	
	void OnDisable(){
		if(prizeLight){
			prizeLight.SetActive(false);
		}
		if(prizeBoxAncthor){
			prizeBoxAncthor.SetActive(false);
		}
		if(effect){
			effect.SetActive(false);
		}
	}

	void Update(){
		if(Input.GetMouseButtonDown(0)){
			if(!prizeBox.open){
			}
		}
	}

	private void SplashEffect(){
		splash.gameObject.SetActive(true);
		splash.enabled=true;
		splash.Reset();
		// Coins are awarded when the splash starts, not when the box is tapped.
		RandPrize();
	}
	
	private void RandPrize(){
		effect.SetActive(true);
		int rand=30;
		int prizeIndex=PlayerPrefs.GetInt("PrizeStage",0);
		
		// The first gift ever pays exactly mGachaGold, enough for the prize banner on the end
		// screen; later gifts pay 20..44, since the integer Random.Range excludes 45.
		if(prizeIndex==0){
			rand=GameManager.mGachaGold;
		}else{
			rand=Random.Range(20,45);
		}
		

		prizeIndex++;
		
		GameManager.Instance.UpdateCoin(rand);
		
		giftLabel.text=rand+string.Empty;
		giftContent.SetActive(true);
		giftContent.GetComponent<TweenScale>().Reset();
		giftContent.GetComponent<TweenScale>().enabled=true;
		
		PlayerPrefs.SetInt("PrizeStage",prizeIndex);
		PlayerPrefs.Save();
		// Restarts the countdown that EndPanel reads through GetTimeToNextSpin.
		GameManager.Instance.SetLastFreeSpinDateAsNow();
		
		buttomTip.gameObject.SetActive(true);
		

		SoundManager.Instance.PlaySoundByType(GameSoundType.UIOpenGift);

		BtnPre.SetActive(false);
		BtnBehind.SetActive(true);
	}
	

	private void PrizeButton(){
		// The open flag blocks repeat taps while the box animates, so only one prize is given per
		// visit.
		if(!prizeBox.open){
			prizeBox.OpenBox();
			Invoke("SplashEffect",0.8f);
		}
	}

	private void PlayButton(){
		this.gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}

	private void CloseButton(){
		this.gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}

}
