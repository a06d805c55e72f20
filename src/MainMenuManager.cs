/*
 * Runs the main menu: it swaps between the main, item, level-selection and exit panels, marks
 * unlocked levels, records the chosen level and opens store pages. Progress is shared with the
 * gameplay scripts through PlayerPrefs: "totallevels" counts unlocked levels, "levelno" holds the
 * level to load and "levelselection" lets GamePlayUI.next send the player straight to level
 * selection. Start clamps and reads these values, while currentLevelNo and Next write "levelno",
 * which LevelsManager reads when the level scene starts. Each button handler plays the general
 * button sound when a SoundManager is present.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {

	public GameObject[] items;
	/// <summary>
	/// Indexed by level minus one; unlockLevels hides the first "totallevels" entries, so the array
	/// needs at least ten.
	/// </summary>
	public GameObject[] lockImgs;
	public GameObject[] levelSelectors;
	public GameObject garagePanel;
	public GameObject mainMenuPanel;
	public GameObject levelSelectionPanel;
	public GameObject exitPanel;
	public GameObject SplashPanel;

	public int vCounter;
	public int totalVehicles;
	public GameObject scrollValue;
	public GameObject loading;
    // Use this for initialization
    void Start()
    {
        // Caps stored progress at ten so unlockLevels never indexes past lockImgs; for example 12
        // becomes 10, and 7 is left alone.
        if (PlayerPrefs.GetInt("totallevels", 0) >= 10)
        {
            PlayerPrefs.SetInt("totallevels", 10);
        }

        // Set to 1 by GamePlayUI.next; cleared right away so a later visit to the menu opens on
        // the main panel again.
        if (PlayerPrefs.GetInt("levelselection") == 1)
        {
            levelSelectionPanel.SetActive(true);
            mainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("levelselection", 0);
        }

        // Starts the item scroller on its first page, which nextItem and previousItem step
        // through.
        scrollValue.GetComponent<Scrollbar>().value = 0;

        unlockLevels();
    }

    // Update is called once per frame
    void Update()
    {
        // GameObject.Find only returns active objects, so once BlockAds is hidden, later frames
        // find nothing and this check stays idle.
        if (PlayerPrefs.GetInt("RemoveAds", 0).Equals(1))
        {
            if (GameObject.Find("BlockAds"))
            {
                GameObject.Find("BlockAds").SetActive(false);
            }
        }

        // The activeSelf check keeps repeated Escape presses from reopening the panel and calling
        // for another ad while it is already open.
        if (Input.GetKeyDown(KeyCode.Escape) && !exitPanel.activeSelf)
        {
            exitPanel.SetActive(true);

            AdsNetwork.ShowNonIncentiveAd("chartboost");
        }
    }
    public void play() {
		 
		// Moves from the main panel to level selection, where currentLevelNo and Next take over.
		mainMenuPanel.SetActive (false);
		levelSelectionPanel.SetActive (true);

		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("unity");

	}

	public void moreAps() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// Opens a developer listing on the store rather than a single app page.
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void restore() {

		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		 
	}
	public void removeAds() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		} 

	}
	/// <summary>
	/// Opens the same store page as GamePlayUI.rateUS, but leaves every panel as it is.
	/// </summary>
	public void rateUS() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studioone.ninja.samurai.assassin.superhero.shadow.battle");
	}
		
	public void goToItems() {
		// Opens the item panel in place of the main menu; backItemSelection reverses the swap.
		garagePanel.SetActive (true);
		mainMenuPanel.SetActive (false);
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
	}

	public void backItemSelection() {
		mainMenuPanel.SetActive (true);
		garagePanel.SetActive (false);
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}

	}
	public void selectItem() {
		Debug.Log ("Selected vehicle number is: "+vCounter);
       
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
	}

	void unlockLevels() {
		// Default 0 here: with nothing saved no lock image is hidden, whereas LevelSelection
		// treats the same missing key as level 1 unlocked.
		int totalLevels = PlayerPrefs.GetInt ("totallevels",0);
		for (int i = 0; i < totalLevels; i++) {  
			lockImgs [i].SetActive (false); 
		}
	}

	public void currentLevelNo(GameObject button) {
		// Child 0 of a level button is taken as its lock image: a locked button only disables the
		// play button (child 2 of the selection panel), while an unlocked one records its level.
		if (!button.transform.GetChild (0).gameObject.activeSelf) { 
			if (SoundManager.instance != null) {
				SoundManager.instance.playGenralButtonSound ();
			}
			// The button's name gives the level; "4" stores 4, and a name outside "1" to "10"
			// leaves "levelno" unchanged but still marks the button as selected.
			switch (button.name) {
			case "1":
				PlayerPrefs.SetInt ("levelno", 1);
				break;
			case "2":
				PlayerPrefs.SetInt ("levelno", 2);
				break;
			case "3":
				PlayerPrefs.SetInt ("levelno", 3);
				break;
			case "4":
				PlayerPrefs.SetInt ("levelno", 4);
				break;
			case "5":
				PlayerPrefs.SetInt ("levelno", 5);
				break;
			case "6":
				PlayerPrefs.SetInt ("levelno", 6);
				break;
			case "7":
				PlayerPrefs.SetInt ("levelno", 7);
				break;
			case "8":
				PlayerPrefs.SetInt ("levelno", 8);
				break;
			case "9":
				PlayerPrefs.SetInt ("levelno", 9);
				break;
			case "10":
				PlayerPrefs.SetInt ("levelno", 10);
				break;
			}
			// Hides every marker first so that only the pressed button's child 1 stays visible.
			for (int i = 0; i < levelSelectors.Length; i++) {
				levelSelectors [i].SetActive (false);
			}
			button.transform.GetChild (1).gameObject.SetActive (true);
			levelSelectionPanel.transform.GetChild(2).GetComponent<Button>().interactable = true; 
		} else {
			levelSelectionPanel.transform.GetChild(2).GetComponent<Button>().interactable = false;
		}
	}

	public void Next() {
		AdsNetwork.ShowNonIncentiveAd("admob");
		// A "levelno" of 0, which is also what GetInt returns when the key is missing, becomes 1
		// so the level scene has a level to load; any other value is written back unchanged.
		if (PlayerPrefs.GetInt ("levelno") == 0) {
			PlayerPrefs.SetInt ("levelno", 1);
		} else { 
			PlayerPrefs.SetInt ("levelno", PlayerPrefs.GetInt ("levelno"));
		}
		levelSelectionPanel.SetActive (false);
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// This method only hides the selection panel and shows the loading object; it loads no
		// scene itself.
		loading.SetActive (true);
	}

	public void backLevelSelection() {
		// Returns to the main panel; any level picked in currentLevelNo stays stored in "levelno".
		mainMenuPanel.SetActive (true);
		levelSelectionPanel.SetActive (false);
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
	}

	public void nextItem() {

		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// The scroller has three pages at 0, 0.5 and 1. Next snaps 0.3 to 0.5, 0.5 and 0.7 to 1,
		// and does nothing at 1.
		if ((scrollValue.GetComponent<Scrollbar> ().value >= 0) && (scrollValue.GetComponent<Scrollbar> ().value < 1)) {
		
			if (scrollValue.GetComponent<Scrollbar> ().value < 0.5f) {
			
				scrollValue.GetComponent<Scrollbar> ().value = 0.5f;

			} else if (scrollValue.GetComponent<Scrollbar> ().value >= 0.5f) {
			
				scrollValue.GetComponent<Scrollbar> ().value = 1f;
			}	
		}
	}

	public void previousItem() {

		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}

		Debug.Log (scrollValue.GetComponent<Scrollbar> ().value);

		// Mirror of nextItem over pages 0, 0.5 and 1: 1 and 0.7 snap to 0.5, 0.5 and 0.3 snap to
		// 0, and at 0 nothing changes.
		if (scrollValue.GetComponent<Scrollbar> ().value > 0) {
		
			if (scrollValue.GetComponent<Scrollbar> ().value <= 0.5f) {
			
				scrollValue.GetComponent<Scrollbar> ().value = 0f;

			} else if (scrollValue.GetComponent<Scrollbar> ().value > 0.5f) {
			
				scrollValue.GetComponent<Scrollbar> ().value = 0.5f;
			}	
		}
	}
	public void yes() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		// Application.Quit ends a player build; it has no effect when running in the Editor.
		Application.Quit ();
	}
	/// <summary>
	/// Closes the exit prompt without quitting; Escape can then open it again.
	/// </summary>
	public void no() {
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		exitPanel.SetActive (false);
	}
	//promotion ad buttons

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

	/// <summary>
	/// The only promotion handler here that GamePlayUI lacks; the others open the same pages as
	/// their GamePlayUI namesakes.
	/// </summary>
	public void promotionStormRacing() { 
		if (SoundManager.instance != null) {
			SoundManager.instance.playGenralButtonSound ();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.studiotwo.city.street.stormracing");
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





	/// <summary>
	/// Ad1 and Ad2 open the same two store pages as the methods of the same names in GamePlayUI.
	/// </summary>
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
