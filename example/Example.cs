// Does the engine's part for the game: builds scene 0 (the main menu) and scene 1 (the gameplay)
// in code, loads scene 0 and turns typed commands into button clicks, key presses and frames.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Example
{
	/// <summary>
	/// Seconds per frame: every command ends with one frame, so game time moves in steps of 0.1
	/// scaled seconds.
	/// </summary>
	public const float frame = 0.1f;

	public static void Main()
	{
		Start();
		string line;
		// Reads until a handler calls Application.Quit, which sets Engine.quit, or until input
		// ends and ReadLine returns null.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		// Builders come first because LoadScene only records the index; the Frame below clears the
		// old scene, calls scenes[0], then runs Starts and Updates.
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = GamePlay;
		Engine.quit = false;
		SceneManager.LoadScene(0);
		Engine.Frame(frame);
	}

	// One command, then one frame.
	public static void Command(string line)
	{
		// A blank line returns before the closing frame, so it does not move time.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A pressed key is down during the closing frame only, so each "key Escape" reaches one
		// round of Updates; "wait" runs round(seconds / frame) - 1 frames and the closing frame
		// makes up the rest, e.g. "wait 2.3" gives 23: 22 in the loop plus one.
		if (words[0] == "key" && words.Length > 1 && Enum.TryParse(words[1], out KeyCode key))
			Input.Press(key);
		else if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], out float seconds))
			for (int i = 1; i < Math.Round(seconds / frame); i++)
				Engine.Frame(frame);
		else if (words[0] == "show")
			Show();
		else if (!Click(words))
			Console.WriteLine("Unknown here: " + line);
		// This frame also performs any scene load a handler asked for, so a click that loads a
		// scene is finished when Command returns.
		Engine.Frame(frame);
	}

	// Calls Script.method on the loaded scene's script, handing in the active object named by the
	// second word, as a button's click does.
	static bool Click(string[] words)
	{
		var name = words[0].Split('.');
		// Only "Script.method" with exactly one dot is looked up, by plain type name in the
		// assembly that holds the game's scripts.
		var type = name.Length == 2 ? typeof(GamePlayUI).Assembly.GetType(name[0]) : null;
		// Scripts on inactive objects are not found, so their handlers answer "Unknown here".
		var script = type == null ? null : Component.FindObjectOfType(type);
		var method = script?.GetType().GetMethod(name[1], BindingFlags.Instance | BindingFlags.Public);
		var button = words.Length > 1 ? GameObject.Find(words[1]) : null;
		// The method must take one parameter when an active object of that name was found and none
		// otherwise, e.g. "MainMenuManager.currentLevelNo 2" hands in the level button named "2".
		if (method == null || method.GetParameters().Length != (button ? 1 : 0))
			return false;
		// DoNotWrapExceptions lets a handler's exception surface as itself rather than as a
		// TargetInvocationException.
		method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, button ? new object[] { button } : null, null);
		return true;
	}

	static void Show()
	{
		foreach (var o in Engine.objects)
			if (o.transform.parent == null)
				Show(o.transform, "");
		Console.WriteLine("Prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
	}

	static void Show(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf)
			return;
		var button = t.GetComponent<Button>();
		var scrollbar = t.GetComponent<Scrollbar>();
		Console.WriteLine(indent + t.gameObject.name
			+ (button ? " [interactable " + button.interactable + "]" : "")
			+ (scrollbar ? " [value " + scrollbar.value + "]" : "")
			+ (t.position.Equals(new Vector3()) ? "" : " at " + t.position));
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		// The object has no behaviours yet, so SetActive runs no OnEnable here; a behaviour added
		// later to an inactive object gets Awake but no OnEnable until it is shown.
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	static void AddSoundManager()
	{
		var sound = Make("SoundManager").AddComponent<SoundManager>();
		sound.generalButtonSound = Make("GeneralButtonSound", sound.gameObject).AddComponent<AudioSource>();
	}

	// Scene 0: the main menu with level selection, garage, exit and loading panels.
	static void MainMenu()
	{
		var menu = Make("MainMenu").AddComponent<MainMenuManager>();
		menu.mainMenuPanel = Make("MainMenuPanel");
		menu.levelSelectionPanel = Make("LevelSelectionPanel");
		Make("Back", menu.levelSelectionPanel);
		var buttons = Make("LevelButtons", menu.levelSelectionPanel);
		menu.lockImgs = new GameObject[10];
		menu.levelSelectors = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			var button = Make((i + 1).ToString(), buttons);
			// Level 1 is open when nothing is saved.
			menu.lockImgs[i] = Make("Lock", button, i > 0);
			menu.levelSelectors[i] = Make("Selected", button);
		}
		// Next must stay the panel's third child, after Back and LevelButtons, because the tests
		// reach it as GetChild(2).
		Make("Next", menu.levelSelectionPanel).AddComponent<Button>();
		// Hidden before LevelSelection is added, so that script gets Awake now while its OnEnable
		// and Start wait until the panel is shown.
		menu.levelSelectionPanel.SetActive(false);
		menu.levelSelectionPanel.AddComponent<LevelSelection>();
		menu.garagePanel = Make("GaragePanel", null, false);
		menu.exitPanel = Make("ExitPanel", null, false);
		menu.SplashPanel = Make("SplashPanel", null, false);
		// Inactive before Loading is added, so its OnEnable, which loads scene 1, does not run
		// while the menu is built.
		menu.loading = Make("LoadingPanel", null, false);
		menu.loading.AddComponent<Loading>();
		menu.scrollValue = Make("ItemScrollbar");
		menu.scrollValue.AddComponent<Scrollbar>();
		Make("BlockAds");
		AddSoundManager();
	}

	// Scene 1: the gameplay, GamePlaymanager first so that its Start runs before LevelsManager's.
	static void GamePlay()
	{
		var manager = Make("GamePlaymanager").AddComponent<GamePlaymanager>();
		manager.character = Make("Character");
		manager.DeadEnemy = Make("DeadEnemy", null, false);
		manager.camera = Make("Camera");
		manager.minimapTarget = Make("MinimapTarget");
		manager.powerUpCapsul = Make("PowerUpCapsul", null, false);
		manager.mainGate = Make("MainGate");
		var levels = Make("LevelsManager").AddComponent<LevelsManager>();
		levels.levels = new GameObject[10];
		levels.characterSpawnPoint = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			levels.levels[i] = Make("Level" + (i + 1), levels.gameObject, false);
			levels.characterSpawnPoint[i] = Make("SpawnPoint" + (i + 1), levels.gameObject);
			// Spawn points differ, e.g. SpawnPoint3 sits at (30, 0, 10), so the character's
			// position tells which level's point was used.
			levels.characterSpawnPoint[i].transform.position = new Vector3(10 * (i + 1), 0, 5 * i);
		}
		var ui = Make("GamePlayUI").AddComponent<GamePlayUI>();
		ui.pauseBtn = Make("PauseButton", ui.gameObject);
		ui.objectivPanel = Make("ObjectivePanel", ui.gameObject);
		ui.timer = Make("Timer", ui.gameObject, false);
		ui.successPanel = Make("SuccessPanel", ui.gameObject, false);
		ui.failPanel = Make("FailPanel", ui.gameObject, false);
		ui.timesUpPanel = Make("TimesUpPanel", ui.gameObject, false);
		ui.pausePanel = Make("PausePanel", ui.gameObject, false);
		ui.rateUsPanel = Make("RateUsPanel", ui.gameObject, false);
		ui.playercarPanel = Make("PlayerCarPanel", ui.gameObject, false);
		ui.playerCharacterPanel = Make("PlayerCharacterPanel", ui.gameObject);
		AddSoundManager();
	}
}
