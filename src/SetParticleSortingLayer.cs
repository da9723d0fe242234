using UnityEngine;


public class SetParticleSortingLayer : MonoBehaviour {

 public string sortingLayerName;
	// Use this for initialization
	void Start () {
	  //ParticleSystem takes material of SpriteRenderer as default, so need to set both values
	 transform.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
}
