/*
 * Shows the in-game score, best score, pause button and a first-run tutorial.
 */
using UnityEngine;

public class GamePanel : MonoBehaviour {
	public UILabel mScoreLabel;
	public UILabel mTopScoreLabel;
	public GameObject mTutorialObj;
	// Use this for initialization
	void Start () {
		init();
	}

	private void init(){
		// Read once at Start.
		mTopScoreLabel.text="TOP "+GameManager.HighScore;
	}

	public void UpdateScoreLable(int score){
		mScoreLabel.text=string.Empty+score;
	}

	public void Show(){
		gameObject.SetActive(true);
		mTutorialObj.SetActive(false);
		// The tutorial appears only until dismissed, and only while the best score is below 5.
		if(PlayerPrefs.GetInt("meltavik_tutorial",0)<1 && GameManager.HighScore<5){
			mTutorialObj.SetActive(true);
		}
		SDKManager.Instance.ShowBanner();
	}

	public void Hide(){
		gameObject.SetActive(false);
		SDKManager.Instance.HideBanner();
	}

	public void BtnGamePause(){
		//パネラー表示
		GameManager.Instance.pausePanel.Show();
	}

	public void BtnGamemTutorial(){
		mTutorialObj.SetActive(false);
		// Saving the flag keeps the tutorial hidden in later sessions.
		PlayerPrefs.SetInt("meltavik_tutorial",1);
		PlayerPrefs.Save();
	}
}
