/*
 * Sets up the level chosen by "levelno" when the scene starts: it fixes how many enemy deaths
 * complete the level, moves the player character to that level's spawn point and switches on that
 * level's root object. GamePlaymanager compares enemyDeathCounter with enemyLimit to decide
 * completion.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour {

	public static LevelsManager _instance = null;

	public GameObject[] levels;
	public GameObject[] characterSpawnPoint; 

	public int enemyLimit;
	public int companionLimit;
	public int enemyDeathCounter;
	public int companionDeathCounter;


	 bl_MiniMapItem[] mmi;

	void Start () {
		
		// loadLevel reads GamePlaymanager._instance, which that script sets in its own Start, so
		// that Start has to have run before this one.
		_instance = this;
		loadLevel();
	}

	/// <summary>
	/// Level n uses index n-1 in both arrays, so each needs ten entries; a "levelno" outside 1 to
	/// 10 matches no case, activating nothing and leaving enemyLimit at its Inspector value.
	/// </summary>
	void loadLevel() { 
		switch (PlayerPrefs.GetInt ("levelno")){
		case 1:
			enemyLimit = 1;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[0].transform.position; 
			levels [0].SetActive (true);
			break;
		case 2:
			enemyLimit = 2;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[1].transform.position; 
			levels [1].SetActive (true);
			break;
		case 3:
			enemyLimit = 3;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[2].transform.position; 
			levels [2].SetActive (true);
			break;
		case 4:
			enemyLimit = 4;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[3].transform.position; 
			levels [3].SetActive (true);
			break;
		case 5:
			enemyLimit = 5;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[4].transform.position; 
			levels [4].SetActive (true);
			break;
		case 6:
			enemyLimit = 5;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[5].transform.position; 
			levels [5].SetActive (true);
			break;
		case 7:
			enemyLimit = 6;
			// Levels 7, 8 and 9 also hide the shared main gate object.
			GamePlaymanager._instance.mainGate.SetActive(false);
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[6].transform.position; 
			levels [6].SetActive (true);
			break;
		case 8:
			enemyLimit = 6;
			GamePlaymanager._instance.mainGate.SetActive(false);
			
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[7].transform.position; 
			levels [7].SetActive (true);
			break;
		case 9:
			enemyLimit = 5;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[8].transform.position; 
			GamePlaymanager._instance.mainGate.SetActive(false);
			levels [8].SetActive (true);
			break;
		case 10:
			enemyLimit = 7;
			GamePlaymanager._instance.character.transform.position = characterSpawnPoint[9].transform.position; 
			levels [9].SetActive (true);
			break;
		}
	}
}
