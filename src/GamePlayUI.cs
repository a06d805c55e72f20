/*
 * Handles the in-level buttons: each public method plays the general button sound when a
 * SoundManager exists, then pauses, resumes, reloads a scene, closes a panel or opens a store
 * page. Awake publishes the component through the static _instance, which GamePlaymanager reads to
 * show the fail, success and rate-us panels. Pausing scales time to almost zero, and every method
 * here that loads a scene first sets it back to 1, because Time.timeScale is global and carries
 * over a scene load. Level progress is kept in PlayerPrefs under "levelno", which the level and
 * menu scripts also read and write.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GamePlayUI : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start; a second instance in the scene
	/// would replace the first.
	/// </summary>
	public static GamePlayUI _instance;

	public GameObject pauseBtn;
	public GameObject timer;
	/// <summary>
	/// successPanel and failPanel are switched on by GamePlaymanager, which also checks whether
	/// they are already active so each level end runs only once.
	/// </summary>
	public GameObject successPanel;
	public GameObject failPanel;
	public GameObject timesUpPanel;
	public GameObject pausePanel;
	public GameObject playercarPanel;
	public GameObject playerCharacterPanel;
	public GameObject objectivPanel; 
	/// <summary>
	/// Shown by GamePlaymanager after completing levels 1 and 4; rateUS and no hide it again.
	/// </summary>
	public GameObject rateUsPanel;



	void Awake() {
		_instance = this;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void pause() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("chartboost");
		// A tiny but nonzero scale stops time-scaled movement and Invoke timers for practical
		// purposes, while the UI buttons on the pause panel still respond.
		Time.timeScale = 0.000001f; 
		pausePanel.SetActive (true);
	}

	public void resume() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Time.timeScale = 1f; 
		pausePanel.SetActive (false);
	}

	public void pauseRestart() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("adcolony");
		Time.timeScale = 1f; 
		// Reloads build index 1 with "levelno" untouched, so the level that was being played
		// before pausing loads again.
		SceneManager.LoadScene (1);

	}

	public void pauseMainMenu() {
		
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("adcolony");
		Time.timeScale = 1f; 
		// Build index 0 is the menu; this does not set "levelselection" to 1 as next does, so the
		// menu opens on its main panel.
		SceneManager.LoadScene (0);

	}

	public void levelEndMainMenu() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("adcolony");
		Time.timeScale = 1f; 
		SceneManager.LoadScene (0);

	}
 
	public void levelCompRestart() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("adcolony");
		Time.timeScale = 1f; 
		// levelComplete has already raised "levelno" by one, so stepping it back replays the
		// finished level: finishing level 3 stores 4, and this restores 3 before reloading, while
		// "totallevels" keeps its raised value.
		int level_num = PlayerPrefs.GetInt ("levelno");
		level_num--;
		PlayerPrefs.SetInt ("levelno", level_num);
		SceneManager.LoadScene (1);

	}

	public void levelFailRestart() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("adcolony");
		Time.timeScale = 1f; 
		// No decrement here: a failed level never raised "levelno", so reloading replays the same
		// level.
		SceneManager.LoadScene (1);

	}

	public void next() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("admob");
		Time.timeScale = 1f; 
		// MainMenuManager.Start reads this flag to open straight on level selection, then resets
		// it to 0.
		PlayerPrefs.SetInt ("levelselection",1);
		SceneManager.LoadScene (0);

	}

	public void skipObjective(){
		
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// Reveals the timer object only once the objective panel is dismissed.
		objectivPanel.SetActive (false); 
		timer.SetActive (true);

	}
	public void rateUS() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// Opens a fixed store page, the same one MainMenuManager.rateUS opens, and closes the
		// prompt.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studioone.ninja.samurai.assassin.superhero.shadow.battle");
		rateUsPanel.SetActive (false);
	}
	public void no() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		rateUsPanel.SetActive (false);
	}



	/// <summary>
	/// Each promotion, small-banner and Ad method in this class follows one pattern: play the click
	/// sound if a SoundManager exists, then pass a fixed store address to Application.OpenURL;
	/// MainMenuManager repeats the same handlers plus one more, so changing a link may mean editing
	/// both classes.
	/// </summary>
	public void promotionImpossibleTracks() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiotwo.impossible.tracks.car.stunts");
	}

	public void promotionUSTruck() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiotwo.usa.truck.driver.simulator3d");

	}
	public void promotionPoliceHorse() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiotwo.mounted.police.horse.chase.crime.city");
	}

	public void promotionCoastGuardBeachRescue() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiotwo.Coast.Lifeguard.Beach.Rescue");
	}

	public void promotionWaterSurfer() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiothree.water.surfer.car.race");
	}

	public void promotionMonsterHero() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiothree.Incredible.Monster.Hero.Future.War");
	}

	public void promotionSuperSpider() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiothree.Super.Spider.Strange.Hero");
	}
	//small banner pramotion

	public void s_promotionImpossibleTracks() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofour.extreme.impossible.car.stunts.drive3d");
	}

	public void s_promotionUSTruck() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofour.offroad.cargo.truck.driving.transport");

	}

	public void s_promotionCoastGuardBeachRescue() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofour.beach.life.guard.rescue.duty");
	}

	public void s_promotionBottleShooter() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofive.bottle.shooter.expert.shooting.range");

	}

	public void s_promotionMonsterHero() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofive.Monster.Hero.City.Battle");
	}



	public void s_promotionZombieKiller() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofive.walking.death.zombie");
	}

	public void s_promotionGrandGangster() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofive.downtown.gangster.revenge.vegas.crime.city");
	}
	public void s_promotionTaxi() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiofour.crazy.taxi.driving.rush.duty");
	}





	public void Ad1() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studioone.anti.terrorism.strike.force.frontline.army.squad");
	}

	public void Ad2() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studioone.call.of.sniper.gun.shooter.strike.special.ops");

	}



}
