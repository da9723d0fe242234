/*
 * Gives this object's SpriteRenderer one sprite picked at random from the list when it starts.
 */
using UnityEngine;

public class RandSpriteRender : MonoBehaviour {

    public Sprite[] renderSprits;

	// Use this for initialization
	void Start () 
    {
      transform.GetComponent<SpriteRenderer>().sprite = renderSprits[Random.Range(0, renderSprits.Length)];
	}
}
