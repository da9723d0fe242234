/*
 * Controls gameplay recording through SDKManager, with a start/stop toggle, a share button, a
 * face-camera button and a feed button. The static flags keep recording state while the panel is
 * hidden and shown again.
 */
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
		buttonFaceCam.SetActive(SDKManager.Instance.EP_FaceCamIsSupport());
		
		buttonRecordShare.SetActive(hasRecord);
		// Sprite 36 marks recording in progress and 35 marks idle; the toggle below uses the same
		// mapping.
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
		if(isRecord){
			SDKManager.Instance.EP_StopRecord();
			// Only a finished recording can be shared, so the share button appears after the first
			// stop.
			hasRecord=true;
		}else{
			SDKManager.Instance.EP_StartRecord();
		}
		isRecord=!isRecord;
		record.spriteName=isRecord?"ButtonIcons_36":"ButtonIcons_35";

		buttonRecordShare.SetActive(hasRecord);
	}
	
	private void ButtonEPEverplayFeed(){
		SDKManager.Instance.EP_ShowMainPage();
	}
	
	private void ButtonEPFace(){
		// Asks for permission first; once granted, each press opens or closes the face camera
		// session.
		if(!SDKManager.Instance.EP_FaceCamIsRecordingPermissionGranted()){
			SDKManager.Instance.EP_FaceCamRequestRecordingPermission();
		}else if(SDKManager.Instance.EP_FaceCamIsSessionRunning()){
			SDKManager.Instance.EP_CloseFaceCamera();
		}else{
			SDKManager.Instance.EP_OpenFaceCamera();
		}
	}
	
	private void ButtonEPShare(){
		SDKManager.Instance.EP_ShowSharingModal();
	}

}
