using UnityEngine;

// Its help and restore buttons send sendHelpToEmail and ResortProduct to the SDKManager's object.
public class SettingPanel : MonoBehaviour {
	public LanguagePanel languagePanel;

	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	private void ButtonLanguage(){
		Hide();
		languagePanel.Show();
	}

	private void ButtonClose(){
		Hide();
		GameManager.Instance.menuPanel.Show();
	}
}
