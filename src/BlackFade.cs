/*
 * Fades a full-screen sprite from opaque to transparent and then hides it. The object survives
 * scene loads, and the sprite is switched back on whenever Unity reports a level loading, so each
 * Fade call afterwards uncovers the new scene.
 */
using UnityEngine;

public class BlackFade : MonoBehaviour
{
	public SpriteRenderer spiteBg;
	private float alphaTarget;
	private float Alpha;
	private bool fade = false;
    private float Delay = 5;
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	void OnEnable()
	{
	}
 
    void Update ()
	{
	  
	    if (Application.isLoadingLevel)
	    {
	     spiteBg.gameObject.SetActive(true);
	    }
		
	  if (fade)
	  {
      Alpha = this.spiteBg.color.a ;
      // The lerp factor is Delay*deltaTime: at 60 fps that is 5/60 ≈ 0.083, so each frame removes
      // about 8% of the remaining alpha.
      Alpha = Mathf.Lerp(Alpha, alphaTarget, Delay * Time.deltaTime);
      this.spiteBg.color  = new Color( 1, 1, 1, Alpha);
	  }
	  
	  // When alpha falls below 0.1, the sprite is reset to opaque and deactivated, so the next
	  // activation starts fully covered. Alpha starts at 0, so this also hides the sprite on the
	  // first frame.
	  if (Mathf.Abs(0  -Alpha) < 0.1f)
	  {
        this.spiteBg.color  = new Color( 1, 1, 1,1);
	    Alpha = 1.0f ;
		alphaTarget = 1.0f;
		fade = false;
		spiteBg.gameObject.SetActive(false);
		}
		
	}
	
	public void Fade()
	{
	fade = true;
	alphaTarget = 0.0f;
	}
}
