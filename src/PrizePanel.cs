/*
 * Looks up the locked characters from characterData on each draw. It charges and saves only when
 * the coins suffice and a locked character exists, and it returns to the end panel on close.
 */
using UnityEngine;
using System.Collections.Generic;

// "Win A Character": one draw costs mGachaGold coins and unlocks a locked character at random.
public class PrizePanel : MonoBehaviour {
	public UILabel prizeLabel;

	public void Show(){
		gameObject.SetActive(true);
	}

	private void ButtonDraw(){
		List<Character> locked = GameManager.Instance.characterPanel.playerPrefabs.FindAll(c => !GameManager.Instance.characterData[c.id].ToString().Equals("True"));
		// With 150 coins and a price of 100, a draw leaves 50. With 90 coins, or no locked
		// character, nothing changes and the other sound plays.
		if(GameManager.Coin>=GameManager.mGachaGold && locked.Count>0){
			GameManager.Coin-=GameManager.mGachaGold;
			Character prize=locked[Random.Range(0,locked.Count)];
			GameManager.Instance.UnLockCharacterById(prize.id);
			GameManager.Instance.SaveData();
			prizeLabel.text=prize.name;
			SoundManager.Instance.PlaySoundByType(GameSoundType.UIGachaResult);
		}else{
			SoundManager.Instance.PlaySoundByType(GameSoundType.UIGetWing);
		}
	}

	private void ButtonClose(){
		gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}
}
