// Stand-in for the NGUI kit (not the kit): labels, sprites, textures, buttons, tweens that run for
// their duration and then call back, and the event listener that carries presses.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour { }

public class UIButtonSound : MonoBehaviour { }

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	public void Reset()
	{
		elapsed = 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < duration)
			return;
		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class TweenPosition : UITweener { }

public class TweenScale : UITweener { }

public class TweenAlpha : UITweener { }

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);
	public BoolDelegate onPress;

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener ? listener : go.AddComponent<UIEventListener>();
	}
}
