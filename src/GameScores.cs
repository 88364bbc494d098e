/*
 * Keeps the per-level counters for kills, headshots, hits and shots fired, plus a cash balance
 * stored in PlayerPrefs under "GameCash". UpdateFailed and UpdateComplete fill the failed or
 * complete results panel and add the level's cash reward.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameScores : MonoBehaviour {
	public static GameScores instance;
	[HideInInspector]
	public int kills;
	[HideInInspector]
	public int headshots;
	[HideInInspector]
	public int hits;
	[HideInInspector]
	public int fired;
	[HideInInspector]
	public float timeAtload;
	
	public  Text FailedkillsText;
	public Text FailedheadshotsText;
	public Text FailedAccuracyText;
	public Text FailedTimeText;
	public Text FailedMissionText;
	public Text CompletekillsText;
	public Text CompleteheadshotsText;
	public Text CompleteAccuracyText;
	public Text CompletehTimeText;
	public Text CompleteMissionText;
	public Text PasueCashText;
	
	
	private float Cash;
	private string CashString = "GameCash";
	
	[HideInInspector]
	public float cash {get{return Cash;}set{Cash = value;PlayerPrefs.SetFloat(CashString,Cash);PlayerPrefs.Save();PasueCashText.text =""+Cash;}}
	void Awake()
	{
		instance = this;
		timeAtload=Time.time;
		if(!PlayerPrefs.HasKey(CashString))
		{
			cash = 0;
		}
		else
		{
			cash = PlayerPrefs.GetFloat(CashString);
		}
		PasueCashText.text =""+Cash;
	}
	
	public void UpdateFailed()
	{
		float accuracy = 0;
		// Accuracy stays 0 when nothing was fired, so the reward is zero too.
		if (fired>0){accuracy = (float)hits/fired*100;}

		FailedkillsText.text =""+kills;
		FailedheadshotsText.text =""+headshots;
		FailedAccuracyText.text =""+accuracy+"%";
		FailedTimeText.text =""+LevelControl.instance.GetTimeString(Time.time-timeAtload);
		// Mission number is the build index minus one with a leading "0": scene 3 shows "02".
		FailedMissionText.text ="0"+(Application.loadedLevel-1);
		// Reward is (kills × 50 + headshots × 80) × accuracy, rounded up. Example: 4 kills, 1
		// headshot and 8 hits from 10 shots give (200 + 80) × 0.8 = 224. Each call adds again.
		float currentCash = kills*50;
		currentCash+= headshots*80;
		currentCash *= accuracy/100.0f;
		
		cash+=Mathf.Ceil(currentCash);
	}
	public void UpdateComplete()
	{
		float accuracy = 0;
		if (fired>0){accuracy = (float)hits/fired*100;}
		CompletekillsText.text =""+kills;
		CompleteheadshotsText.text =""+headshots;
		CompleteAccuracyText.text =""+accuracy+"%";
		CompletehTimeText.text =""+LevelControl.instance.GetTimeString(Time.time-timeAtload);
		CompleteMissionText.text ="0"+(Application.loadedLevel-1);
		float currentCash = kills*50;
		currentCash+= headshots*80;
		currentCash *= accuracy/100.0f;
		
		cash+=Mathf.Ceil(currentCash);
	}
}
