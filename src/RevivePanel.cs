/*
 * Offers a revive for a video ad. ReviveOK revives the player, while ReviceCancel closes the panel
 * and starts the delayed game over.
 */
using UnityEngine;

public class RevivePanel : MonoBehaviour {

	public void Show(){
		gameObject.SetActive(true);
	}

	private void ButtonAds(){
		SDKManager.Instance.PlayVideoAd(2);
	}

	public void ReviveOK(){
		gameObject.SetActive(false);
		GameManager.Instance.player.PayerRevive();
	}

	public void ReviceCancel(){
		gameObject.SetActive(false);
		GameManager.Instance.PreGameOver();
	}
}
