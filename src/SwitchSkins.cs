/*
 * Swaps this object's Animator controller on request, at most once per two seconds of accumulated
 * frame time.
 */
using UnityEngine;

public class SwitchSkins : MonoBehaviour {

public RuntimeAnimatorController[] skins;
 private float time = 0;
 
 
 public void SwitchSkin(int color = 999)
 {
 // Calls made during the cooldown are dropped, not queued. 999 picks a random skin. An index at or
 // past the array length changes nothing but still restarts the cooldown.
 if(time > 2)
 {
 if(color == 999)
 {
 GetComponent<Animator>().runtimeAnimatorController = skins[Random.Range(0, skins.Length)];
 }
 else if(color<skins.Length)
 {
 GetComponent<Animator>().runtimeAnimatorController = skins[color];
 }
 time = 0;
 }
 }
 
 void Start()
 {
 
 }
 
	void Update () 
	{
	    time += Time.deltaTime;
	}
}
