using System.Collections;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{

	[HideInInspector]
	public bool facingRight = true;			// For determining which way the player is currently facing.
	
	public float moveForce = 365f;			// Amount of force added to move the player left and right.
	public float maxSpeed = 5f;				// The fastest the player can travel in the x axis.
	
	public GameObject bloodAnim;
	
	public float tauntProbability = 50f; // Chance of a taunt happening.
	public float tauntDelay = 1f;
	
	public AudioClip[] taunts;
	public Transform obstacleCheck;
	public Transform coinAttack;
	
	public Sprite[] shadows;
	public GameObject particleRun;
	
	private bool isGround;
	
	private int tauntIndex;
	private Animator anim;
	
	private bool isRevive;
	private bool hasRevive = false;
	
	private float h=0;
	
	void Awake()
	{
		anim = GetComponent<Animator>();
		hasRevive = false;
	}

    public void InitShadow()
    {
        transform.Find("shadow").GetComponent<SpriteRenderer>().sprite = shadows[(int)GameManager.Instance.mGameTheme];
    }


    // Update is called once per frame
    void Update ()
	{
		
		//CHECK FOR ON GROUND
	    if (Mathf.Abs(h) > 0 && Physics2D.Linecast(transform.position, obstacleCheck.position, 1 << LayerMask.NameToLayer("Ground")))
		{
			anim.SetTrigger("Touch");
			if(GetComponent<SwitchSkins>() != null)
			{
			// The skin changes only on the first frame of contact, when isGround goes from false
			// to true.
			if(isGround == false)
			{
			// The ground collider needs a BodyMove on itself or a parent.
			var groundObj = Physics2D.Linecast(transform.position,obstacleCheck.position,1 << LayerMask.NameToLayer("Ground")).collider.gameObject.GetComponentInParent<BodyMove>().gameObject;
			var tileType = groundObj.name;
		// The tile object name picks the skin: "019" gives 3, "020" 0, "021" 2, "022" 1; anything
		// else gives 999, a random skin.
		if(tileType.Contains("019"))
	    {
		  GetComponent<SwitchSkins>().SwitchSkin(3);
	    }
	   else if(tileType.Contains("020"))
	    {
		  GetComponent<SwitchSkins>().SwitchSkin(0);
	    }
		else if(tileType.Contains("021"))
	    {
		  GetComponent<SwitchSkins>().SwitchSkin(2);
	    }
		else if(tileType.Contains("022"))
	    {
		  GetComponent<SwitchSkins>().SwitchSkin(1);
	    }
		else
		{
		  GetComponent<SwitchSkins>().SwitchSkin(999);
		}
			}
			}
            isGround = true;     
		}
		else
		{
			anim.SetTrigger("Idle");
			isGround = false;
		}

		// Run particles and footstep volume follow the animator's Run state.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
		{
		particleRun.SetActive(true);
		GetComponent<AudioSource>().volume = 1;
		}
		else
		{
		particleRun.SetActive(false);
		GetComponent<AudioSource>().volume = 0;
		}
		
	}


	void FixedUpdate ()
	{
		// If the input is moving the player right and the player is facing left...
		if(h > 0 && !facingRight)
		// ... flip the player.
			Flip();
		// Otherwise if the input is moving the player left and the player is facing right...
		else if(h < 0 && facingRight)
		// ... flip the player.
			Flip();
		
		// Facing still flips while grounded, but no force or Speed update is applied.
		if(isGround)
		{
			return;
		}
		
        // Set the Speed float in the animator to the absolute value of the horizontal input.
        anim.SetFloat("Speed", Mathf.Abs(h));
		
        // If the player is changing direction (h has a different sign to velocity.x) or hasn't reached maxSpeed yet...
        if(h * GetComponent<Rigidbody2D>().velocity.x < maxSpeed)
            // ... add a force to the player.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * h * moveForce);
		
        // If the player's horizontal velocity is greater than the maxSpeed...
        if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > maxSpeed)
            // ... set the player's velocity to the maxSpeed in the x axis.
            GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Sign(GetComponent<Rigidbody2D>().velocity.x) * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
		
	}
	
	
	void Flip ()
	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// Negating the x scale mirrors the sprite and all its children.
		theScale.x *= -1;
		transform.localScale = theScale;
	}
	


	public IEnumerator Taunt()
	{
		// Check for a random chance of the behaviour being done between 0 and 100.
		float tauntChance = Random.Range(0f, 100f);
		
		// A taunt plays only when the roll exceeds tauntProbability, so 80 gives a 20% chance.
		if(tauntChance > tauntProbability)
		{
		    // Wait for tauntDelay number of seconds.
		    yield return new WaitForSeconds(tauntDelay);
		
		    // An already playing clip is never cut off.
		    if(!GetComponent<AudioSource>().isPlaying)
		    {
		    // Choose a random, but different taunt.
		    tauntIndex = TauntRandom();
			
		    // Play the new taunt.
		    GetComponent<AudioSource>().clip = taunts[tauntIndex];
		    GetComponent<AudioSource>().Play();
		    }
		}
	}
	
	
	int TauntRandom()
	{
	    // Choose a random index of the taunts array.
		int i = Random.Range(0, taunts.Length);
		
		// If it's the same as the previous taunt...
		if(i == tauntIndex && taunts.Length > 1)
			// ... try another random taunt.
			return TauntRandom();
		else
			// Otherwise return this index.
			return i;
	}
	
	public void PayerDie()
	{
		Destroy(gameObject);
	}
	
	public void PayerRevive()
	{
	gameObject.SetActive(true);
	isRevive = true;
	// The player is invulnerable to "Foot" hits for 3 seconds and blinks every 0.1 s until then.
	Invoke("CancelReviveState",3.0f);
	StartCoroutine(PlayerIsReviving());
	}
	
	private void DisableCol(bool show)
	{
		// GetComponents searches only this object, not its children. Trigger colliders stay on so
		// pickups keep working.
		BoxCollider2D[] componentsInChildren = GetComponents<BoxCollider2D>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (!componentsInChildren[i].isTrigger)
			{
				componentsInChildren[i].enabled = show;
			}
		}
	}
	
	 IEnumerator PlayerIsReviving() 
     {
	  while(isRevive)
	  {
      GetComponent<SpriteRenderer>().enabled = false;
      yield return new WaitForSeconds(.1f);
      GetComponent<SpriteRenderer>().enabled = true;
      yield return new WaitForSeconds(.1f);
	  }
	  GetComponent<SpriteRenderer>().enabled = true;
     }
	 
	 private void CancelReviveState()
	 {
	 isRevive = false;
	 StopCoroutine(PlayerIsReviving());
	 }

	private bool CanPlayAds()
    {
        return SDKManager.Instance.CanPlayVideoAd();
    }
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Foot" && !isRevive)
		{ 
			Instantiate(bloodAnim, transform.position+new Vector3(0,-0.5f), Quaternion.identity);
			SoundManager.Instance.PlaySoundByType(GameSoundType.PlayerDie);

			// A revive is offered at most once per instance, because hasRevive is only reset in
			// Awake. It also needs a saved high score, a score of at least 3 and an available
			// video ad.
			if(GameManager.HighScore>0
			&& GameManager.Score>=3 && CanPlayAds() && !hasRevive)
            {
                GameManager.Instance.PreRevive();
			    // The player is deactivated rather than destroyed, so PayerRevive can re-enable
			    // it.
			    gameObject.SetActive(false);
				hasRevive = true;
            }
            else
            {
                GameManager.Instance.PreGameOver();
			    Destroy(gameObject);
            }
		}
		else if(other.gameObject.tag == "Coin")
		{ 
		    // A coin or gift already attached is not attached again.
		    if(other.gameObject.GetComponent<Coin>().isAttach == false)
			other.gameObject.GetComponent<Coin>().Attach(coinAttack);
		}else if(other.gameObject.tag == "Gift")
		{ 
		    if(other.gameObject.GetComponent<Gift>().isAttach == false)
			other.gameObject.GetComponent<Gift>().Attach(coinAttack);
		}
	}

    public void TurnLeft(bool isDown)
    {
        // A left press is ignored while right is held, so releasing left cannot cancel right.
        if (h > 0)
            return;

        if (isDown)
            h = -1;
        else
            h = 0;
    }

    public void TurnRight(bool isDown)
    {
        // Mirror of TurnLeft: right input is ignored while left is held.
        if (h < 0)
            return;

        if (isDown)
            h = 1;
        else
            h = 0;
    }
}
