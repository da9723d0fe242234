using UnityEngine;

public class EveryPlayPanel : MonoBehaviour {
	public static bool isRecord=false;
	public static bool hasRecord=false;
	public GameObject buttonFaceCam;
	public GameObject buttonRecordShare;
	public UISprite record;
	// Use this for initialization
	void Start () {
	
	}

	public void Show(){
		gameObject.SetActive(true);
		
		buttonRecordShare.SetActive(hasRecord);
		// The sprite reflects isRecord, and the share button is visible only once a recording
		// exists.
		record.spriteName=isRecord?"ButtonIcons_36":"ButtonIcons_35";
		
	}

	public void Hide(){
		gameObject.SetActive(false);
		GameManager.Instance.menuPanel.Show();
	}

	private void ButtonClose(){
		Hide();
	}

	private void ButtonEPRecordStartStop(){
		record.spriteName=isRecord?"ButtonIcons_36":"ButtonIcons_35";

		buttonRecordShare.SetActive(hasRecord);
	}
	
	private void ButtonEPEverplayFeed(){
	}
	
	private void ButtonEPFace(){
	}
	
	private void ButtonEPShare(){
	}

}
