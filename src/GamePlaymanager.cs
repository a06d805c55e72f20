/*
 * Decides how a level ends: checkEnemyTotalDeath counts kills against LevelsManager.enemyLimit and
 * starts the completion coroutine, while levelFail is called directly. Both paths show a
 * GamePlayUI panel, then levelEndDelay calls AdsNetwork.ShowNonIncentiveAd and slows time to
 * almost zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlaymanager : MonoBehaviour {

	public static GamePlaymanager _instance;

	public GameObject character;
	public GameObject DeadEnemy; 
	public GameObject camera;
	public GameObject minimapTarget;
	public GameObject powerUpCapsul;
	public GameObject mainGate;
	// Use this for initialization
	void Start () {

		_instance = this;
	}

	void Update() {

	}

	public void levelFail() {
		if (!GamePlayUI._instance.failPanel.activeSelf) {
			Debug.Log ("fail");

			GamePlayUI._instance.failPanel.SetActive (true);
			Invoke ("levelEndDelay", 3);
		}
	}

	IEnumerator levelComplete() {
		yield return new WaitForSeconds (2.5f);
		if (PlayerPrefs.GetInt ("levelno") == 1 || PlayerPrefs.GetInt ("levelno") == 4) { 
			GamePlayUI._instance.rateUsPanel.SetActive (true);
		}
		if (!GamePlayUI._instance.successPanel.activeSelf) { 
			Debug.Log ("complete");
			GamePlayUI._instance.successPanel.SetActive (true);
			// Unlocks the next level: finishing level 3 stores "levelno" 4 and raises
			// "totallevels" to 4 unless it is already higher.
			int level_num = PlayerPrefs.GetInt ("levelno");
			level_num++;
			PlayerPrefs.SetInt ("levelno", level_num);
			int totallevels = PlayerPrefs.GetInt ("totallevels");
			if (totallevels < level_num) {
				totallevels = level_num;
				PlayerPrefs.SetInt ("totallevels", totallevels);
			}
			Invoke ("levelEndDelay", 0);
		}
	}

	void levelEndDelay() {
		if (GamePlayUI._instance.failPanel.activeSelf) {
			AdsNetwork.ShowNonIncentiveAd("unity");
		} else {
			AdsNetwork.ShowNonIncentiveAd("unity");
		}
			Time.timeScale = 0.000001f; 
	}

	public void checkEnemyTotalDeath() {
		LevelsManager._instance.enemyDeathCounter++;

		// Equality, not >=, so only the kill that reaches the limit starts completion; with a
		// limit of 3, the third call fires it and a fourth does nothing.
		if (LevelsManager._instance.enemyLimit == LevelsManager._instance.enemyDeathCounter) {
			StartCoroutine ("levelComplete");
		} 

	}
}
