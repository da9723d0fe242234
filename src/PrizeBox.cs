/*
 * Holds the gift box's open state and its opening scale tween.
 */
using UnityEngine;

public class PrizeBox : MonoBehaviour {
	public TweenScale meshScale;
	public ParticleSystem prizeEffect;
	[HideInInspector]
	public bool open;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		// Every activation closes the box and restores full scale, so each visit can open it
		// again.
		open=false;
		meshScale.enabled=false;	
		meshScale.gameObject.transform.localScale=Vector3.one;
	}


	public void OpenBox(){
		// GiftPanel checks this flag to refuse a second open.
		open=true;
		meshScale.gameObject.SetActive(true);
		meshScale.Reset();
		meshScale.enabled=true;
	}

	private void DestoryBox(){
		prizeEffect.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	}
}
