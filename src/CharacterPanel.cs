/*
 * Runs a swipeable character picker. Awake spawns one instance per prefab in a row under
 * characterAnchor, and the anchor then slides so the selected character sits in front while the
 * previous one shrinks back. OnEnable marks the current character, refreshes lock states and
 * labels, and starts a coroutine chain that handles one swipe per cycle: WaitInput, then
 * SelectDirection, then MoveToPoint, then WaitInput again. ChangeUIState reads indexSelect and the
 * isLock flags to choose between the play icon, a coin price and the purchase button.
 * CharacterSel, PurchaseOK and RestoreOK change unlock data through GameManager and then refresh
 * that state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterPanel : MonoBehaviour {
	public List<Character> playerPrefabs;
	public Transform characterAnchor;
	private Vector3 getMousePos;

	public Light characterLight;
	public UILabel characterName;

	public GameObject playButton;
	public GameObject priceObj;
	public UILabel priceLabel;
	public GameObject playIcon;
	public UILabel countLabel;

	public GameObject unLockEffect;

	public GameObject purchseButton;

	public GameObject adsButton;

	/// <summary>
	/// Spawned instances, kept in the same order as playerPrefabs and points, so one index
	/// addresses all three lists.
	/// </summary>
	private List<Character> players;
	private List<Vector3> points;
	/// <summary>
	/// indexSelect is the character shown or being moved to; latestIndexSelect is the one shown
	/// before the current move, which MoveToPoint shrinks back down.
	/// </summary>
	private int indexSelect;
	private int latestIndexSelect;

	private float charGap=0.7f;

	// Use this for initialization
	void Awake () {
		players=new List<Character>();
		points=new List<Vector3>();
		characterAnchor.localPosition=new Vector3(0,-0.2f,-0.8f);
		for(int i=0;i<playerPrefabs.Count;i++){
			Character poi=GameObject.Instantiate(playerPrefabs[i]);
			poi.transform.parent=characterAnchor;
			// A child sits at +i*gap inside the anchor and its point is -i*gap, so moving the
			// anchor to points[i] cancels that offset. With a gap of 0.7 and i=2, the child sits
			// at 1.4 and the anchor moves to -1.4.
			poi.transform.localPosition=new Vector3(i*charGap,0,0);
			points.Add(new Vector3(-i*charGap,-0.2f,-0.8f));
			players.Add(poi);

			// Only the starting index is set here; OnEnable works it out again each time the panel
			// opens.
			if(GameManager.mCurrentCharId.Equals(poi.id)){
				indexSelect=i;
			}

		}

	}

	void OnEnable(){
		unLockEffect.SetActive(false);
		characterLight.gameObject.SetActive(true);
		characterAnchor.gameObject.SetActive(true);
		// The current character gets scale 1.2 with its animator running and the rest get 0.6 with
		// animators off, the same end values MoveToPoint lerps toward.
		for(int i=0;i<players.Count;i++){
			if(GameManager.mCurrentCharId.Equals(players[i].id)){

				indexSelect=i;
				players[i].gameObject.transform.localScale=Vector3.one*1.2f;
				players[i].gameObject.transform.Find("mesh").GetComponent<Animator>().enabled=true;
			}else{
				players[i].gameObject.transform.localScale=Vector3.one*0.6f;
				players[i].gameObject.transform.Find("mesh").GetComponent<Animator>().enabled=false;
			}
		}


		// Snaps without animation, and sets latestIndexSelect equal to indexSelect so the first
		// swipe shrinks the right character.
		characterAnchor.position=points[indexSelect];
		latestIndexSelect=indexSelect;
		UpdateCharacters();
		ChangeUIState();



		// Unity stops an object's coroutines when it is deactivated, so each OnEnable begins a
		// fresh input chain.
		StartCoroutine(WaitInput());
	}

	public void Show(){
		gameObject.SetActive(true);
		SDKManager.Instance.HideBanner();
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	public void UpdateCharacters(){
		for(int i=0;i<players.Count;i++){
			Character poi=players[i];
			// Unlock state comes from the stored value's string form: a stored true gives "True"
			// and unlocks; anything else locks.
			if(GameManager.Instance.characterData[poi.id].ToString().Equals("True")){
				poi.isLock=false;
			}else{
				poi.isLock=true;
			}
			poi.UpdateCharacter();
		}
	}

	void OnDisable(){
		if(characterLight){
			characterLight.gameObject.SetActive(false);
		}
		if(unLockEffect){
			unLockEffect.SetActive(false);
		}

		if(characterAnchor){
			characterAnchor.gameObject.SetActive(false);
		}

		// Drops a pending effect hide, since OnDisable has already hidden the effect.
		CancelInvoke("SetDisableEffect");
	}

	// Update is called once per frame
	void Update () {
	}

	IEnumerator WaitInput(){
		bool input=false;
		while(!input){
			if(Input.GetMouseButtonDown(0)){
				getMousePos=Input.mousePosition;
				input=true;
			}
			yield return 0;
		}

		StartCoroutine(SelectDirection());
	}

	IEnumerator SelectDirection(){
		bool input=false;
		while(!input){
			// A drag more than 40 pixels left moves to the next character and one to the right
			// moves back, clamped to 0..Count-1, so a swipe at either end leaves the index
			// unchanged. Releasing before either threshold ends the wait with no change.
			if(Input.mousePosition.x-getMousePos.x<-40){
				indexSelect++;
				if(indexSelect>=players.Count-1){
					indexSelect= players.Count-1;
				}
				input=true;
			}
			if(Input.mousePosition.x-getMousePos.x>40){
				indexSelect--;
				if(indexSelect<=0){
					indexSelect=0;
				}
				input=true;
			}
			if(Input.GetMouseButtonUp(0)){
				input=true;
			}
			yield return 0;
		}
		
		StartCoroutine(MoveToPoint());
	}

	IEnumerator MoveToPoint(){
		// Each frame covers 10*deltaTime of the remaining distance, about a sixth at 60 frames per
		// second, until within 0.01. When the index did not change, the loop is skipped.
		while(Vector3.Distance(characterAnchor.position,points[indexSelect])>0.01f){
			characterAnchor.position=Vector3.Lerp(characterAnchor.position,points[indexSelect],10*Time.deltaTime);
			
			players[latestIndexSelect].gameObject.transform.localScale=Vector3.Lerp(players[latestIndexSelect].gameObject.transform.localScale,Vector3.one*0.6f,10*Time.deltaTime);
			players[latestIndexSelect].gameObject.transform.Find("mesh").GetComponent<Animator>().enabled=false;
			
			players[indexSelect].gameObject.transform.localScale=Vector3.Lerp(players[indexSelect].gameObject.transform.localScale,Vector3.one*1.2f,10*Time.deltaTime);
			players[indexSelect].gameObject.transform.Find("mesh").GetComponent<Animator>().enabled=true;
			yield return 0;
		}



		// Snaps exactly onto the point and makes the new character the one to shrink on the next
		// move.
		characterAnchor.position=points[indexSelect];
		latestIndexSelect=indexSelect;
		ChangeUIState();

		SoundManager.Instance.PlaySoundByType(GameSoundType.UIScrollTap);

		StartCoroutine(WaitInput());
	}

	private void ChangeUIState(){
		// Uses the prefab's name, which lacks the "(Clone)" suffix Unity gives instances.
		characterName.text=playerPrefabs[indexSelect].name;
		countLabel.text=GameManager.Instance.GetUnlockCharacterNum()+"/"+playerPrefabs.Count;

		// Hides every control first, then turns on only the set that fits the selected character.
		playIcon.SetActive(false);
		priceLabel.gameObject.SetActive(false);
		priceObj.SetActive(false);

		adsButton.SetActive(true);
		purchseButton.SetActive(false);

		if(players[indexSelect].isLock){
			priceObj.SetActive(true);
			priceLabel.gameObject.SetActive(true);
			priceLabel.text=players[indexSelect].priceFormat;

			// The locked character matching newCharId offers the purchase button in place of the
			// ads button.
			if(players[indexSelect].id.Equals(GameManager.Instance.newCharId)){
				adsButton.SetActive(false);
				purchseButton.SetActive(true);
			}
		}else{

			playIcon.SetActive(true);
		}

	}

	public void CharacterSel(){
		if(players[indexSelect].isLock){
			// An empty price means the character cannot be bought with coins; int.Parse throws if
			// the price is not a whole number.
			if(!players[indexSelect].priceFormat.Equals(string.Empty)){
				int price=int.Parse(players[indexSelect].priceFormat);
				if(GameManager.Coin>=price){
					GameManager.Coin-=price;
					// PurchaseOK keeps only the last three characters of its argument, so a bare
					// id works here just as a product id does.
					PurchaseOK(players[indexSelect].id);
				}else{
					SoundManager.Instance.PlaySoundByType(GameSoundType.UIGetWing);
				}
			}
		}else{
			// Tapping the current character returns to the menu; tapping another unlocked one
			// makes it current and resets the game.
			if(GameManager.mCurrentCharId.Equals(players[indexSelect].id)){
				gameObject.SetActive(false);
				GameManager.Instance.menuPanel.Show();
			}else{
				GameManager.mCurrentCharId=players[indexSelect].id;
				GameManager.Instance.GameReset();
			}
		}

		// Saves in every branch, including when coins were too few.
		GameManager.Instance.SaveData();
	}

	public void RestoreOK(string iapId){
		// Takes the last three characters as the id, so a string shorter than three throws.
		string character=iapId.Substring(iapId.Length-3,3);
		if(character.Equals("vip")){
			PlayerPrefs.SetInt("meltavik_vip",1);
			PlayerPrefs.Save();
		}else{
			PlayerPrefs.SetInt("meltavik_vip",1);
			PlayerPrefs.Save();
			GameManager.Instance.UnLockCharacterById(character);
			// Restore is reached from the settings; the carousel is set up only once it has been shown.
			if(gameObject.activeInHierarchy){
				ChangeUIState();
			}
		}
		
	}

	public void setCharactersPrice(){
		Hashtable priceHashTable=null;
		if(priceHashTable==null || priceHashTable.Count<=0){
			return;
		}

		for(int i=0;i<players.Count;i++){
			Character poi=players[i];
			string purchaseId="com.meltavik.pixelscar.car"+poi.id;
			if(priceHashTable[purchaseId]!=null){
				poi.priceFormat=priceHashTable[purchaseId].ToString();
			}
		}
	}

	public void PurchaseButton(){
		// The id appended here is what PurchaseOK and RestoreOK cut back off the end.
		SDKManager.Instance.Purchase("com.meltavik.squashybug.character"+players[indexSelect].id,true,0);
	}

	public void PurchaseOK(string iapId){
		string character=iapId.Substring(iapId.Length-3,3);
		GameManager.Instance.UnLockCharacterById(character);
		
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIGachaResult);
		
		if(unLockEffect){
			unLockEffect.SetActive(true);
			// Hides the effect after 3 seconds; OnDisable cancels this if the panel closes first.
			Invoke("SetDisableEffect",3);
		}
		players[indexSelect].SpeedUp();
		
		UpdateCharacters();
		
		ChangeUIState();
	}

	private void SetDisableEffect(){
		if(unLockEffect){
			unLockEffect.SetActive(false);
		}
	}

	private void ButtonClose(){
		this.gameObject.SetActive(false);
		GameManager.Instance.menuPanel.Show();
	}

	private void ButtonAds(){
		SDKManager.Instance.PlayVideoAd(1);
	}

	public void PlayAdsSuccess(){
		
		// Grants 20 coins per finished video and saves right away.
		GameManager.Instance.UpdateCoin(20);
		GameManager.Instance.SaveData();
	}
}
