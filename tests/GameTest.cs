/*
 * Provides the base for the game tests. Its constructor resets Host and the static game flags, and
 * its helpers start the game, send player commands and query objects and the log. Static flags are
 * reset by hand because they outlive a single test. Tests run one at a time because they all share
 * the static Host.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in afresh with the example's scenes, as the program does.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Scenes.Register();
		MyAudioSettings.background = MyAudioSettings.soundEffects = 1;
		CameraClimber.canClimb = CameraClimber.climbNow = false;
		DrinkPickup.canPlaceBomb = InputControl.isPickable = IndicatorDistance.isShowingMap = false;
		// This private static flag is reached by reflection; if it were left set, a previous
		// test's state would carry over.
		typeof(MenuGUIManager).GetField("AdmobInterstitialIDCalled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static void StartGame()
	{
		Host.LoadScene(0);
		Host.Run(0.2f);
	}

	protected static void Play(int level)
	{
		PlayerPrefs.SetInt("currentLevel", 7);
		StartGame();
		Tap("MenuStartButton_Click");
		Tap("selectLevel", "" + level);
		Tap("MapPlay_click");
		Host.Run(0.3f);
	}

	protected static FPSPlayer PlaySafely(int level)
	{
		Play(level);
		Tap("Skip");
		Object.DestroyImmediate(Find("EnemySoldier"));
		return InputControl.instance.GetComponent<FPSPlayer>();
	}

	protected static void Tap(params string[] words) { Program.Command(words); }

	/// <summary>
	/// Throws if no object of type T exists.
	/// </summary>
	protected static T Get<T>() where T : Object { return (T)Object.FindObjectsOfType(typeof(T))[0]; }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static bool Logged(string text) { return Host.log.Exists(line => line.Contains(text)); }
}
