/*
 * Follows the target horizontally at a fixed gap while keeping its own height, and narrows as the
 * target rises. Init must run first: it records the target's starting height and picks the side
 * and the themed sprite.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
  
  public Transform target;
  
  public float gap;
  
  public Sprite[] spriteShadows;
  
  private float initPosY;
  
  private SpriteRenderer img;
  
  private bool isLeft = true;
  
  public void Init(bool dirLeft)
  {
  initPosY = target.position.y;
  
  isLeft = dirLeft;
  
  img = GetComponent<SpriteRenderer>();
  
  if(img)
  img.sprite = spriteShadows[(int)GameManager.Instance.mGameTheme];
  }

	void Update () {
	   
	   if(isLeft)
	   {
	   transform.position = new Vector3(  target.position.x + gap , transform.position.y, transform.position.z);
	   }
	   else
	   {
	   transform.position = new Vector3(  target.position.x - gap , transform.position.y, transform.position.z);
	   }
	   
	   // Width shrinks by 1/30 for each unit the target rises above its Init height, so 3 units up
	   // gives 0.9. Height stays fixed at 0.6.
	   transform.localScale = new Vector3(  1.0f - (target.position.y - initPosY )/30.0f, 0.6f, 1);
	}
}
