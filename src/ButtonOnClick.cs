/*
 * On click, sends the configured message to the target, or to this object when no target is set,
 * then plays the click sound; an empty message skips only the send.
 */
using UnityEngine;

public class ButtonOnClick : UIButtonSound
{
	public GameObject target;
	public string message;

	//mouse or touch itself
	void OnClick()
	{
		Send();
		SoundManager.Instance.PlaySoundByType(GameSoundType.ClickButton);
	}

	//call out function
	void Send()
	{
		if (string.IsNullOrEmpty(message))
			return;

		if (target == null)
			target = this.gameObject;

		target.SendMessage(message, this.gameObject,  SendMessageOptions.DontRequireReceiver);
	}
}
