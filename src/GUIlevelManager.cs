/*
 * Runs the level-select screen. Start reads "currentLevel" from PlayerPrefs and unlocks one more
 * level than that value, clamped to between 1 and 8, by swapping in the unlocked sprites. Levels
 * are numbered from 1, and levelOffset maps a level to its zero-based slot in the button and
 * sprite arrays. selectLevel moves the highlight sprite, Update enables Play once a level is
 * selected, and loadSelectedLevel starts loading whose progress then drives the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIlevelManager : MonoBehaviour {

	public GameObject[] levelButtons;
	public Sprite[] unlocked;
	public Sprite[] current;
	
	private int levelOffset = -1;
	public static GUIlevelManager instance;
	public Button play;
	[HideInInspector]
	public int selectedLevelIndex = -1; 
	private int unlockedLevels = -1;
	private AsyncOperation level;
	public Slider levelSlider;
	 float maxLevels = 8;
	// Use this for initialization
	void Start () {
		instance = this;
		if(PlayerPrefs.HasKey("currentLevel"))
		{
			// A saved value of 2 unlocks levels 1 to 3, which are array slots 0 to 2.
			unlockedLevels = PlayerPrefs.GetInt("currentLevel")+1;
		}
		else
		{
			unlockedLevels = 1;
		}
		unlockedLevels = (int)Mathf.Clamp(unlockedLevels,1,maxLevels);
		for(int i = 1;i<=(unlockedLevels);i++)
		{
			unLockLevel(i);
		}

	}
	void Update()
	{
		if(level != null)
		{
			levelSlider.value = level.progress;
		}
		play.interactable = !(selectedLevelIndex == -1);
	}
	void unLockLevel(int index)
	{
		levelButtons[index+levelOffset].GetComponent<Image>().sprite = unlocked[index+levelOffset];
	}
	public void selectLevel(int index)
	{
		// Requests for levels above the unlocked count are ignored and leave the current selection
		// in place.
		if(index > unlockedLevels)
			return;

		if(selectedLevelIndex == -1)
		{
			selectedLevelIndex = index;
			levelButtons[index+levelOffset].GetComponent<Image>().sprite = current[index+levelOffset];
		}
		else
		{
			// The previous selection gets its unlocked sprite back before the new level is
			// highlighted.
			levelButtons[selectedLevelIndex+levelOffset].GetComponent<Image>().sprite = unlocked[selectedLevelIndex+levelOffset];
			selectedLevelIndex = index;
			levelButtons[index+levelOffset].GetComponent<Image>().sprite = current[index+levelOffset];
		}

	}
	/// <summary>
	/// Returns null and loads nothing when no level is selected. Otherwise it stores the loading
	/// operation so Update can copy its progress to the slider.
	/// </summary>
	public AsyncOperation loadSelectedLevel()
	{
		if(selectedLevelIndex == -1)
			return null;

		// Scene index is level+1.
		LevelController.instance.LoadEnvPlusLevel(selectedLevelIndex+1);

		level = LevelController.instance.loadingObj;
		return level;
	}

}
