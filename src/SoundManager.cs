using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource generalButtonSound;

	// Each scene holds its own SoundManager, so the loaded scene's one answers.
	void Awake() {
		instance = this;
	}

	public void playGenralButtonSound() {
		generalButtonSound.Play ();
	}
}
