/*
 * Holds a character's editable id, display name and price format, plus a lock flag hidden from the
 * Inspector.
 */
using UnityEngine;
public class Character : MonoBehaviour
{
    [HideInInspector]
    public bool isLock;
    public string id = "001";
    public string name = "Character";
    public string priceFormat = string.Empty;

    void Awake()
    {
       UpdateCharacter();
    }

    void Update()
    {
        if (isLock)
            return;

    }

    public void SpeedUp()
    {
   
    }

    public void UpdateCharacter()
    {
	
    }
}
