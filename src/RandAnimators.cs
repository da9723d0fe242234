/*
 * Chooses this object's Animator controller from the current game theme when it awakes.
 */
using UnityEngine;

public class RandAnimators : MonoBehaviour {

    public RuntimeAnimatorController common;
	public RuntimeAnimatorController christmas;
	public RuntimeAnimatorController desert;
	public RuntimeAnimatorController football;
	/// <summary>
	/// This runs in Awake, so GameManager.Instance and its theme must already be set when this
	/// object is created or enabled.
	/// </summary>
	void Awake () {
		if(GameManager.Instance.mGameTheme == GameTheme.ThemeChristmas)
        {
        transform.GetComponent<Animator>().runtimeAnimatorController = christmas;
        }
	    else if(GameManager.Instance.mGameTheme == GameTheme.ThemeDesert)
		{
        transform.GetComponent<Animator>().runtimeAnimatorController = desert;
        }
		else if(GameManager.Instance.mGameTheme == GameTheme.ThemeBeach1 || GameManager.Instance.mGameTheme == GameTheme.ThemeBeach2)
		{
        transform.GetComponent<Animator>().runtimeAnimatorController = desert;
        }
		else if(GameManager.Instance.mGameTheme == GameTheme.ThemeFootBall)
		{
        transform.GetComponent<Animator>().runtimeAnimatorController = football;
        }
		else
		{
        transform.GetComponent<Animator>().runtimeAnimatorController = common;
        }
	}
}
