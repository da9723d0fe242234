/*
 * Freezes the game and resumes it after a three-step countdown.
 */
using UnityEngine;
using System.Collections;

public class PausePanel : MonoBehaviour {
	public UIButton unPauseButton;
	public UILabel unPauseLable;
	// Use this for initialization
	void Start () {
	
	}

	public void Show(){
		// A time scale of 0 stops scaled time, so the countdown below waits on
		// realtimeSinceStartup, which keeps running.
		Time.timeScale=0;
		unPauseButton.gameObject.SetActive(true);
		unPauseLable.gameObject.SetActive(false);
		gameObject.SetActive(true);
		
		SDKManager.Instance.ShowInterstitial();
	}

	private void BtnUnPause(){
		Debug.Log("unPause");
		// Started by name, so it can also be stopped by name.
		StartCoroutine("unPause");
	}

	private IEnumerator unPause(){
		unPauseButton.gameObject.SetActive(false);
		unPauseLable.gameObject.SetActive(true);
		unPauseLable.text="3";
		// Each step waits one real second, three seconds in all, before time scale returns to 1.
		float pauseEndTime = Time.realtimeSinceStartup + 1;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return null;
		}
		unPauseLable.text="2";
		pauseEndTime = Time.realtimeSinceStartup + 1;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return null;
		}
		unPauseLable.text="1";
		pauseEndTime = Time.realtimeSinceStartup + 1;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return null;
		}
		Time.timeScale=1;
		this.gameObject.SetActive(false);
	}
}
