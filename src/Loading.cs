using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// MainMenuManager.Next shows this panel once "levelno" holds the chosen level.
	void OnEnable() {
		// Scene 1 is the gameplay; LevelsManager plays the level that "levelno" holds.
		SceneManager.LoadScene (1);
	}
}
