/*
 * A pickup that attaches to a target, adds one to Score, refreshes the HUD and adds its value to
 * the coin count.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	[HideInInspector]
	public bool isAttach;
	public int value = 1;

	public void Attach(Transform target){
		isAttach = true;
		transform.parent = target;
		transform.localPosition = Vector3.zero;

		GameManager.Score++;
		GameManager.Instance.gamePanel.UpdateScoreLable(GameManager.Score);
		GameManager.Instance.UpdateCoin(value);
	}
}
