using UnityEngine;

public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;

	// One clip for each GameSoundType, in its order.
	public AudioClip[] sounds;

	void Awake () {
		Instance = this;
	}

	public void PlaySoundByType(GameSoundType type){
		AudioSource source = GetComponent<AudioSource>();
		source.clip = sounds[(int)type];
		source.Play();
	}
}
