/*
 * Holds the mission's game status and reaches it through the static instance. GameStatusChange
 * sets the status, then opens panels, sets the time scale and pauses or resumes GHQ messages to
 * match; it does nothing while locked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission scene's game status, with the pause, complete, failed, map and video panels that
/// follow it.
/// </summary>
public class LevelControl : MonoBehaviour {

	public static LevelControl instance;
	public GameStatus gameStatus = GameStatus.defaultStatus;
	public bool locked;
	public GameObject pausePanel, completePanel, failedPanel, mapPanel, videoDialog;
	public Text videoDialogStatusText, delayStatusText;

	void Awake ()
	{
		instance = this;
	}

	public void GameStatusChange (GameStatus status)
	{
		if(locked)
			return;
		gameStatus = status;
		switch(status)
		{
			case GameStatus.Pause:
				pausePanel.SetActive(true);
				// Time.deltaTime becomes 0, so timed updates stand still until Resume or Playing
				// restores the scale to 1.
				Time.timeScale = 0;
				GHQCommunication.instance.PauseGHQ(true);
				break;
			case GameStatus.Resume:
			case GameStatus.Playing:
				pausePanel.SetActive(false);
				Time.timeScale = 1;
				GHQCommunication.instance.PauseGHQ(false);
				break;
			case GameStatus.Delay:
				Time.timeScale = 1;
				break;
			case GameStatus.Restart:
				Time.timeScale = 1;
				// Reloads the current mission through the loader.
				LevelController.instance.LoadEnvPlusLevel(Application.loadedLevel);
				break;
			case GameStatus.Clear:
				completePanel.SetActive(true);
				GameScores.instance.UpdateComplete();
				// The mission number is the scene index minus 1; a replayed mission keeps the higher one.
				if(PlayerPrefs.GetInt("currentLevel") < Application.loadedLevel - 1)
				{
					PlayerPrefs.SetInt("currentLevel", Application.loadedLevel - 1);
					PlayerPrefs.Save();
				}
				break;
			case GameStatus.Failed:
				failedPanel.SetActive(true);
				GameScores.instance.UpdateFailed();
				break;
		}
	}

	public void MenuButton_Click (bool menu)
	{
		Time.timeScale = 1;
		if(!menu)
		{
			// Stores MenuWindow as Level; with menu true, any stored value is left unchanged.
			PlayerPrefs.SetString("MenuWindow", "Level");
		}
		LevelController.instance.LoadEnvPlusLevel(1);
	}

	public void MapButton_Click (bool show)
	{
		mapPanel.SetActive(show);
	}

	public void VideoDialog (bool show)
	{
		videoDialog.SetActive(show);
		Time.timeScale = show ? 0 : 1;
	}

	public string GetTimeString (float seconds)
	{
		// Truncates to whole seconds: 125.7 gives 02:05, and 6000 gives 100:00.
		int total = (int)seconds;
		return (total / 60).ToString("00") + ":" + (total % 60).ToString("00");
	}
}
