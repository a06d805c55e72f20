// One test for each thing a player does, through the example's scenes and commands, then the
// rules that those rest on.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's static state (scene objects, PlayerPrefs, Time.timeScale and the
/// console), so the assembly attribute runs them one at a time.
/// </summary>
public class JobTests
{
	readonly StringWriter output = new();

	/// <summary>
	/// xUnit makes a new instance per test, so each test starts with no saved values, time running
	/// at scale 1, and scene 0 built from those empty values.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Console.SetOut(output);
		Example.Start();
	}

	// Runs the commands and returns what they printed.
	string Run(params string[] commands)
	{
		// Clearing keeps only these commands' output; output.ToString() elsewhere still holds the
		// last Run's output plus anything printed since.
		output.GetStringBuilder().Clear();
		foreach (var command in commands)
			Example.Command(command);
		return output.ToString();
	}

	/// <summary>
	/// One frame both builds the scene and runs its Starts and first Updates.
	/// </summary>
	static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame(Example.frame);
	}

	/// <summary>
	/// "levelno" is saved before the load because the gameplay scene plays the level it holds.
	/// </summary>
	static void Level(int levelno)
	{
		PlayerPrefs.SetInt("levelno", levelno);
		Load(1);
	}

	static T Script<T>() where T : Component => (T)Component.FindObjectOfType(typeof(T));

	static bool Shown(string name) => GameObject.Find(name);

	static int Pref(string key) => PlayerPrefs.GetInt(key);

	/// <summary>
	/// Counts occurrences: "a x b x" split on "x" gives three pieces, so two.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	static Vector3 Position(string name) => GameObject.Find(name).transform.position;

	/// <summary>
	/// Found through MainMenuManager, so this works only while scene 0 is loaded.
	/// </summary>
	static Button NextButton => Script<MainMenuManager>().levelSelectionPanel.transform.GetChild(2).GetComponent<Button>();

	static float Scroll
	{
		get => Script<MainMenuManager>().scrollValue.GetComponent<Scrollbar>().value;
		set => Script<MainMenuManager>().scrollValue.GetComponent<Scrollbar>().value = value;
	}

	// Handlers of both scenes' scripts whose name starts with one of the prefixes.
	static IEnumerable<string> Handlers(Type script, params string[] prefixes) =>
		script.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
			.Where(m => m.GetParameters().Length == 0 && prefixes.Any(m.Name.StartsWith))
			.Select(m => script.Name + "." + m.Name);

	[Fact]
	public void MenuStartOpensLevelSelectionAfterALevelAndUnlocksSavedLevels()
	{
		// Saved before Load(0) rebuilds the menu, so its Start reads them; the constructor's scene
		// saw empty values.
		PlayerPrefs.SetInt("totallevels", 3);
		PlayerPrefs.SetInt("levelselection", 1);
		Load(0);
		Assert.True(Shown("LevelSelectionPanel"));
		Assert.False(Shown("MainMenuPanel"));
		Assert.Equal(0, Pref("levelselection"));
		Assert.Equal(new[] { false, false, false, true, true, true, true, true, true, true },
			Script<MainMenuManager>().lockImgs.Select(l => l.activeSelf));
		Load(0);
		Assert.True(Shown("MainMenuPanel"));
	}

	[Fact]
	public void PlayShowsLevelSelectionWithAnAd()
	{
		Assert.Contains("Ad (unity) shows", Run("MainMenuManager.play"));
		Assert.False(Shown("MainMenuPanel"));
		Assert.True(Shown("LevelSelectionPanel"));
	}

	[Fact]
	public void LevelSelectionPreselectsTheHighestUnlockedLevel()
	{
		PlayerPrefs.SetInt("totallevels", 3);
		// Set false first so the later assertion shows play enabling it; "totallevels" changes
		// without a reload, so the panel must read it when it opens.
		NextButton.interactable = false;
		Run("MainMenuManager.play");
		Assert.Equal(3, Pref("levelno"));
		// Markers are zero-based, so 2 marks level 3.
		Assert.Equal(new[] { 2 }, Markers());
		Assert.True(NextButton.interactable);
	}

	static IEnumerable<int> Markers() =>
		Script<MainMenuManager>().levelSelectors.Select((m, i) => m.activeSelf ? i : -1).Where(i => i >= 0);

	[Fact]
	public void ChoosingAnUnlockedLevelSetsLevelno()
	{
		PlayerPrefs.SetInt("totallevels", 3);
		Load(0);
		Run("MainMenuManager.play");
		// The second word names the level button "2", which Click hands to currentLevelNo.
		NextButton.interactable = false;
		Run("MainMenuManager.currentLevelNo 2");
		Assert.Equal(2, Pref("levelno"));
		Assert.Equal(new[] { 1 }, Markers());
		Assert.True(NextButton.interactable);
	}

	[Fact]
	public void ChoosingALockedLevelDisablesNext()
	{
		// With nothing saved, only level 1 is open, so choosing 4 leaves levelno at 1 and the
		// marker on level 1.
		Run("MainMenuManager.play", "MainMenuManager.currentLevelNo 4");
		Assert.False(NextButton.interactable);
		Assert.Equal(1, Pref("levelno"));
		Assert.Equal(new[] { 0 }, Markers());
	}

	[Fact]
	public void NextLoadsLevelOneWhenNoneWasChosen()
	{
		// One command does it all: Next shows the loading panel, whose OnEnable asks for scene 1,
		// and the command's closing frame builds that scene.
		Assert.Contains("Ad (admob) shows", Run("MainMenuManager.Next"));
		Assert.Equal(1, Pref("levelno"));
		Assert.True(Shown("Level1"));
		Assert.Equal(Position("SpawnPoint1"), Position("Character"));
		Assert.True(Shown("ObjectivePanel"));
	}

	[Fact]
	public void BackFromLevelSelectionShowsTheMainMenu()
	{
		Run("MainMenuManager.play", "MainMenuManager.backLevelSelection");
		Assert.True(Shown("MainMenuPanel"));
		Assert.False(Shown("LevelSelectionPanel"));
	}

	[Fact]
	public void RewardedAdsUnlockLevelsToPlay()
	{
		var said = Run("MainMenuManager.play", "LevelSelection.UnlockLevel", "LevelSelection.UnlockLevel");
		// Each reward adds one level to the one open at start: 1 + 2 = 3.
		Assert.Equal(2, Count(said, "Rewarded ad (chartboost)"));
		Assert.Equal(3, Pref("totallevels"));
		// The panel is closed and reopened so it shows the new count before Next loads level 3.
		Run("MainMenuManager.backLevelSelection", "MainMenuManager.play", "MainMenuManager.Next");
		Assert.True(Shown("Level3"));
		Assert.Equal(Position("SpawnPoint3"), Position("Character"));
	}

	[Fact]
	public void RewardedUnlockStopsAtTenAndOnlyWhileThePanelIsOpen()
	{
		PlayerPrefs.SetInt("totallevels", 10);
		Run("MainMenuManager.play", "LevelSelection.UnlockLevel");
		Assert.Equal(10, Pref("totallevels"));
		PlayerPrefs.SetInt("totallevels", 5);
		// With the panel closed, a reward raised from outside is expected to add nothing, so the 5
		// saved just before stays.
		Run("MainMenuManager.backLevelSelection");
		AdsNetwork.ShowIncentiveAd("chartboost");
		Assert.Equal(5, Pref("totallevels"));
	}

	[Fact]
	public void ItemsSwitchPanelsSelectAndScroll()
	{
		Run("MainMenuManager.goToItems");
		Assert.True(Shown("GaragePanel"));
		Assert.False(Shown("MainMenuPanel"));
		Assert.Contains("Log: Selected vehicle number is: 0", Run("MainMenuManager.selectItem"));
		Run("MainMenuManager.nextItem");
		// Each step moves the scrollbar by half its range, so its pages sit at 0, 0.5 and 1.
		Assert.Equal(0.5f, Scroll);
		Run("MainMenuManager.nextItem");
		Assert.Equal(1f, Scroll);
		Run("MainMenuManager.previousItem");
		Assert.Equal(0.5f, Scroll);
		Run("MainMenuManager.backItemSelection");
		Assert.True(Shown("MainMenuPanel"));
		Assert.False(Shown("GaragePanel"));
	}

	[Theory]
	[InlineData("nextItem", 0.3f, 0.5f)]
	[InlineData("nextItem", 0.7f, 1f)]
	[InlineData("nextItem", 1f, 1f)]
	[InlineData("previousItem", 0.7f, 0.5f)]
	[InlineData("previousItem", 0.3f, 0f)]
	[InlineData("previousItem", 0f, 0f)]
	public void ItemScrollerSnapsToItsPages(string handler, float from, float to)
	{
		// Each start value lies between pages: next goes up to the next page, previous down, both
		// stopping at 0 and 1, e.g. 0.3 goes up to 0.5 and down to 0.
		Scroll = from;
		Run("MainMenuManager." + handler);
		Assert.Equal(to, Scroll);
	}

	[Fact]
	public void EscapeOpensTheExitPanelWithOneAd()
	{
		// Two presses, one per command and each down for one frame: the panel stays open and only
		// one ad shows across both.
		var said = Run("key Escape", "key Escape");
		Assert.True(Shown("ExitPanel"));
		Assert.Equal(1, Count(said, "Ad (chartboost)"));
		Run("MainMenuManager.no");
		Assert.False(Shown("ExitPanel"));
		Assert.Contains("Quit", Run("key Escape", "MainMenuManager.yes"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RemovedAdsHideBlockAds()
	{
		Assert.True(Shown("BlockAds"));
		PlayerPrefs.SetInt("RemoveAds", 1);
		// RemoveAds is saved after the scene started, so the frame that "show" runs is expected to
		// hide BlockAds during its Updates.
		Run("show");
		Assert.False(Shown("BlockAds"));
	}

	[Fact]
	public void LinksOpenTheirStorePage()
	{
		var links = new[] { "moreAps", "rateUS", "promotion", "s_promotion", "Ad1", "Ad2" };
		var menuLinks = Handlers(typeof(MainMenuManager), links).ToList();
		Assert.Equal(20, menuLinks.Count);
		foreach (var link in menuLinks)
			Assert.Contains("Open URL: https://play.google.com/store/apps/", Run(link));
		Level(1);
		var gameLinks = Handlers(typeof(GamePlayUI), links).ToList();
		Assert.Equal(18, gameLinks.Count);
		foreach (var link in gameLinks)
			Assert.Contains("Open URL: https://play.google.com/store/apps/", Run(link));
	}

	[Theory]
	[InlineData(1, 1, true)]
	[InlineData(2, 2, true)]
	[InlineData(3, 3, true)]
	[InlineData(4, 4, true)]
	[InlineData(5, 5, true)]
	[InlineData(6, 5, true)]
	[InlineData(7, 6, false)]
	[InlineData(8, 6, false)]
	[InlineData(9, 5, false)]
	[InlineData(10, 7, true)]
	public void LevelStartPlacesTheCharacterAndShowsTheLevel(int levelno, int enemyLimit, bool gate)
	{
		// Each row gives the level, the enemy limit expected for it, and whether the main gate
		// stays shown.
		Level(levelno);
		Assert.Equal(enemyLimit, Script<LevelsManager>().enemyLimit);
		Assert.Equal(Position("SpawnPoint" + levelno), Position("Character"));
		Assert.Equal(new[] { levelno - 1 }, Script<LevelsManager>().levels.Select((l, i) => l.activeSelf ? i : -1).Where(i => i >= 0));
		Assert.Equal(gate, Shown("MainGate"));
	}

	[Fact]
	public void LevelCompleteShowsSuccessAndUnlocksTheNextLevel()
	{
		Level(1);
		// By 2.4 seconds after the call (its command's frame plus the 23 frames of "wait 2.3")
		// nothing shows; by 2.9 seconds the panel is up, so the delay lies between the two.
		Assert.DoesNotContain("Ad", Run("GamePlaymanager.checkEnemyTotalDeath", "wait 2.3"));
		Assert.False(Shown("SuccessPanel"));
		var said = Run("wait 0.5");
		Assert.True(Shown("RateUsPanel"));
		Assert.True(Shown("SuccessPanel"));
		Assert.Equal(2, Pref("levelno"));
		Assert.Equal(2, Pref("totallevels"));
		Assert.Contains("Ad (unity) shows", said);
		Assert.Equal(0.000001f, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteStartsOnceAndAsksForRatingOnlyAfterLevelsOneAndFour()
	{
		PlayerPrefs.SetInt("totallevels", 5);
		Level(2);
		// Repeated calls must start a single completion, with one "complete" log and one ad.
		var said = Run("GamePlaymanager.checkEnemyTotalDeath", "GamePlaymanager.checkEnemyTotalDeath",
			"GamePlaymanager.checkEnemyTotalDeath", "wait 3");
		Assert.Equal(1, Count(said, "Log: complete"));
		Assert.Equal(1, Count(said, "Ad (unity)"));
		Assert.Equal(3, Pref("levelno"));
		// Finishing level 2 makes levelno 3, and "totallevels" stays 5 because it is already past
		// 3.
		Assert.Equal(5, Pref("totallevels"));
		Assert.False(Shown("RateUsPanel"));
		// The finished level froze time and a scene load leaves Time.timeScale as it is, so it is
		// set back before level 4 is played.
		Time.timeScale = 1;
		Level(4);
		Run("GamePlaymanager.checkEnemyTotalDeath", "GamePlaymanager.checkEnemyTotalDeath",
			"GamePlaymanager.checkEnemyTotalDeath", "GamePlaymanager.checkEnemyTotalDeath", "wait 3");
		Assert.True(Shown("RateUsPanel"));
	}

	[Fact]
	public void LevelFailShowsTheFailPanelThenOneAd()
	{
		Level(1);
		// Neither call shows an ad at once; the ad waits for the delay, and the two calls give one
		// ad.
		Assert.DoesNotContain("Ad", Run("GamePlaymanager.levelFail", "GamePlaymanager.levelFail"));
		Assert.True(Shown("FailPanel"));
		Assert.Equal(1, Count(Run("wait 3"), "Ad (unity) shows"));
		Assert.Equal(0.000001f, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesTimeAndResumeRestoresIt()
	{
		Level(1);
		Assert.Contains("Ad (chartboost) shows", Run("GamePlayUI.pause"));
		Assert.Equal(0.000001f, Time.timeScale);
		Assert.True(Shown("PausePanel"));
		Run("GamePlayUI.resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel"));
	}

	[Fact]
	public void FrozenTimeHoldsBackLevelEndDelays()
	{
		Level(1);
		// At a time scale of 0.000001, "wait 10" moves scaled time by about 0.00001 seconds, so no
		// delayed handler comes due.
		Run("GamePlayUI.pause", "GamePlaymanager.checkEnemyTotalDeath", "GamePlaymanager.levelFail", "wait 10");
		Assert.False(Shown("SuccessPanel"));
		Assert.DoesNotContain("Ad (unity)", output.ToString());
		Run("GamePlayUI.resume", "wait 3");
		Assert.True(Shown("SuccessPanel"));
		Assert.Contains("Ad (unity)", output.ToString());
	}

	[Theory]
	[InlineData("pauseRestart", "Level3")]
	[InlineData("levelFailRestart", "Level3")]
	[InlineData("pauseMainMenu", "MainMenuPanel")]
	[InlineData("levelEndMainMenu", "MainMenuPanel")]
	[InlineData("next", "LevelSelectionPanel")]
	public void LeavingOrReplayingLoadsTheSceneWithTimeRunning(string handler, string shown)
	{
		PlayerPrefs.SetInt("totallevels", 3);
		Level(3);
		Run("GamePlayUI.pause");
		Assert.Contains("Ad (", Run("GamePlayUI." + handler));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown(shown));
		Assert.False(Shown("PausePanel"));
		Assert.Equal(3, Pref("levelno"));
	}

	[Fact]
	public void ReplayingAFinishedLevelPlaysItAgain()
	{
		Level(2);
		// Finishing level 2 moves "levelno" to 3; the restart is expected to set it back to 2.
		Run("GamePlaymanager.checkEnemyTotalDeath", "GamePlaymanager.checkEnemyTotalDeath", "wait 3", "GamePlayUI.levelCompRestart");
		Assert.Equal(2, Pref("levelno"));
		Assert.True(Shown("Level2"));
		Assert.False(Shown("SuccessPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MenuStartClampsTotalLevelsToTen()
	{
		PlayerPrefs.SetInt("totallevels", 11);
		Load(0);
		Assert.Equal(10, Pref("totallevels"));
		Assert.All(Script<MainMenuManager>().lockImgs, l => Assert.False(l.activeSelf));
	}

	[Fact]
	public void SkippingTheObjectiveShowsTheTimer()
	{
		Level(1);
		Run("GamePlayUI.skipObjective");
		Assert.False(Shown("ObjectivePanel"));
		Assert.True(Shown("Timer"));
	}

	[Fact]
	public void RateUsPanelClosesEitherWay()
	{
		Level(1);
		Script<GamePlayUI>().rateUsPanel.SetActive(true);
		Assert.Contains("Open URL: https://play.google.com/store/apps/", Run("GamePlayUI.rateUS"));
		Assert.False(Shown("RateUsPanel"));
		Script<GamePlayUI>().rateUsPanel.SetActive(true);
		Run("GamePlayUI.no");
		Assert.False(Shown("RateUsPanel"));
	}

	[Fact]
	public void EveryButtonPlaysTheClickSound()
	{
		// An empty prefix matches every public parameterless handler declared on the script.
		foreach (var handler in Handlers(typeof(MainMenuManager), ""))
		{
			// Each handler gets a fresh scene, since one may load another scene or hide the panel
			// the next handler needs.
			Example.Start();
			Assert.Equal(1, Count(Run(handler), "Sound: GeneralButtonSound"));
		}
		foreach (var handler in Handlers(typeof(GamePlayUI), ""))
		{
			Level(1);
			Assert.Equal(1, Count(Run(handler), "Sound: GeneralButtonSound"));
		}
	}
}
