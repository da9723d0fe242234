/*
 * The start menu. Each button method is reached by its message name and hides the menu before
 * showing the next panel. PurchaseOK unlocks a character from a product id.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour {
	public EveryPlayPanel everyPlayPanel;

	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	private void ButtonPlay(){
		GameManager.Instance.GameStart();
	}

	private void ButtonCharacter(){
		Hide();
		GameManager.Instance.characterPanel.Show();
	}

	private void ButtonSetting(){
		Hide();
		GameManager.Instance.settingPanel.Show();
	}

	private void ButtonEveryPlay(){
		Hide();
		everyPlayPanel.Show();
	}

	public void PurchaseOK(string iapId){
		// The last three characters of the product id are taken as the character id; an id ending
		// in "004" unlocks "004".
		GameManager.Instance.UnLockCharacterById(iapId.Substring(iapId.Length-3,3));
		GameManager.Instance.SaveData();
	}
}
