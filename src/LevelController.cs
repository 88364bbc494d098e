/*
 * Loads a gameplay level in two asynchronous steps: first the environment scene that level needs,
 * then the level scene itself, with one progress slider across both. LoadEnvPlusLevel starts the
 * chain, and LevelWasLoaded loads the environment when none is held. Unity's OnLevelWasLoaded
 * callback then finds the "Env" object and starts the second load while NextLevelIndex is still
 * set. When the held environment matches the new level's, it is kept and only the level scene is
 * loaded. Update feeds the slider and hides the loading panel once a load is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {

	[HideInInspector]
	public AsyncOperation loadingObj;
	private GameObject envRefrence;
	private bool isEnvLevel = true;
	private int EnvLevelIndex = -1;
	private bool isSameEnv;
		
	private int LevelbtIndex = 10,
				LevelmltIndex = 11,
				LevelmltNewIndex = 12;	
	
	public Slider loadingSlider;
	public int NextLevelIndex = -1;
	public bool loadOnStart;
	public bool adsShown;
	public static LevelController instance;
	
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		// The slider's grandparent panel also survives scene loads, because Update and
		// LevelWasLoaded show and hide it across them.
		DontDestroyOnLoad(loadingSlider.transform.parent.parent.gameObject);
	}
	
	void Start () 
	{
		if(loadOnStart)
		{
			LoadEnvPlusLevel(NextLevelIndex);
			loadOnStart = false;
		}
		else
		{
			NextLevelIndex = -1;
		}
	}
	
	void Update () 
	{
		if(loadingObj != null)
		{
			if(!loadingObj.isDone)
			{
				if(isEnvLevel)
				{
					// Environment progress fills the first half of the slider and level progress
					// the second: a progress of 0.3 shows 0.3 during the environment load but 0.5
					// during the level load.
					loadingSlider.value = Mathf.Clamp(loadingObj.progress, 0.0f, 0.5f);
				}
				else
				{
					loadingSlider.value = Mathf.Clamp(loadingObj.progress, 0.5f, 1.0f);
				}
			}
			else
			{
				loadingSlider.transform.parent.parent.gameObject.SetActive(false);
				loadingObj = null;
				if(MenuGUIManager.instance && !adsShown)
				{
					adsShown = true;
					StartCoroutine(MenuGUIManager.instance.ShowAllMenuAds());
				}
			}
		}
	}
	
	void OnLevelWasLoaded(int index)
	{
		// -1 means no level is pending, so unrelated scene loads are ignored here.
		if (NextLevelIndex != -1)
		{
			envRefrence = GameObject.Find("Env");
			envRefrence.transform.GetChild(0).gameObject.SetActive(true);
			LevelWasLoaded(NextLevelIndex);
			loadingSlider.transform.parent.parent.gameObject.SetActive (true);
		}
	}
	
	 void LevelWasLoaded (int index)
	{
		if (!envRefrence) 
		{	
			EnvSelection (index);
			loadingObj = Application.LoadLevelAsync(EnvLevelIndex);
			isEnvLevel = true;
		}
		else
		{
			loadingObj = Application.LoadLevelAsync(NextLevelIndex);
			NextLevelIndex = -1;
			isEnvLevel = false;
		}
		loadingSlider.transform.parent.parent.gameObject.SetActive (true);
	}
	
	public void LoadEnvPlusLevel (int index)
	{
		NextLevelIndex = index;
		isSameEnvSelection(index);
		if(envRefrence && !isSameEnv)
		{
			Destroy(envRefrence);
			envRefrence = null;		
		}
		LevelWasLoaded(NextLevelIndex);
	}
	
	void EnvSelection (int index)
	{
		// Levels 1–4, 7 and 8 map to scene 10, 5 and 6 to scene 11, and 9 to scene 12; any other
		// index leaves EnvLevelIndex and isSameEnv as they were.
		switch(index)
		{
			case 1:
			case 2:
			case 3:
			case 4:
			case 7:
			case 8:
				isSameEnv = (EnvLevelIndex == LevelbtIndex);
				EnvLevelIndex = LevelbtIndex;
				break;
			
			case 5:
			case 6:
				isSameEnv = (EnvLevelIndex == LevelmltIndex);
				EnvLevelIndex = LevelmltIndex;
				break;
			
			case 9:
				isSameEnv = (EnvLevelIndex == LevelmltNewIndex);
				EnvLevelIndex = LevelmltNewIndex;
				break;
			
			default:
				break;
		}
	}
	
	bool isSameEnvSelection (int index)
	{
		
		switch(index)
		{
			case 1:
			case 2:
			case 3:
			case 4:
			case 7:
			case 8:
				isSameEnv = (EnvLevelIndex == LevelbtIndex);
				break;

			case 5:
			case 6:
				isSameEnv = (EnvLevelIndex == LevelmltIndex);
				break;

			case 9:
				isSameEnv = (EnvLevelIndex == LevelmltNewIndex);
				break;				
			
			default:
				break;
		}
		return isSameEnv;
	}	
}
