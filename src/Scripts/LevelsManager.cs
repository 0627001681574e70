/*
 * Holds the list of levels with per-difficulty unlock flags, best times and medals, and persists
 * them to PlayerPrefs. Each level's arrays have three slots, written under keys "level_<index>_"
 * plus a field name and an Easy, Medium or Hard suffix for slots 0, 1 and 2. Load overwrites
 * in-memory data only for levels whose keys exist, Reset clears progress and saves it, and
 * IsDifficultyAvailable checks medals on the difficulty below. FormatTime turns seconds into a
 * minutes and seconds string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelDescription{
	public UIAtlas iconAtlas;
	public string sceneName = string.Empty;
	public string name = string.Empty;
	public string iconName = string.Empty;
	public bool isNightLevel = false;
	
	public bool[] isUnlocked = new bool[3];
	public float[] bestTime = new float[3];
	public int[] medal = new int[3];
}

public class LevelsManager : MonoBehaviour {
	
	/// <summary>
	/// Keys are built from list positions, so reordering or inserting levels moves saved progress
	/// to other levels.
	/// </summary>
	public List<LevelDescription> levelDescriptions = new List<LevelDescription>();
	public int currentLevel = 0;
	
	// Use this for initialization
	void Start () {
		// Runs in Start, after any Load during Awake, so every level is unlocked for every
		// difficulty whatever was saved.
		UnlockAll();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public LevelDescription GetLevelDescription(int levelNumber){
		// Only the upper bound is checked; an index at or past Count logs an error and returns
		// null.
		if(levelDescriptions.Count <= levelNumber){
			Debug.LogError("Level not found: " + levelNumber);
			return null;
		}
		return levelDescriptions[levelNumber];
	}
	
	public void Save(){
		for(int i = 0; i < levelDescriptions.Count; i++){
			LevelDescription data = levelDescriptions[i];
			string tag = "level_" + i + "_";
			
			PlayerPrefs.SetInt(tag + "isUnlockedEasy", data.isUnlocked[0]?1:0);
			PlayerPrefs.SetInt(tag + "isUnlockedMedium", data.isUnlocked[1]?1:0);
			PlayerPrefs.SetInt(tag + "isUnlockedHard", data.isUnlocked[2]?1:0);
			
			PlayerPrefs.SetInt(tag + "medalEasy", data.medal[0]);
			PlayerPrefs.SetInt(tag + "medalMedium", data.medal[1]);
			PlayerPrefs.SetInt(tag + "medalHard", data.medal[2]);
			
			PlayerPrefs.SetFloat(tag + "bestTimeEasy", data.bestTime[0]);
			PlayerPrefs.SetFloat(tag + "bestTimeMedium", data.bestTime[1]);
			PlayerPrefs.SetFloat(tag + "bestTimeHard", data.bestTime[2]);
		}
	}
	
	public void Load(){
		for(int i = 0; i < levelDescriptions.Count; i++){
			LevelDescription data = levelDescriptions[i];
			string tag = "level_" + i + "_";
			
			// Only the Easy unlock key is tested; the other eight values are read as present, and
			// any missing one comes back as 0.
			if(PlayerPrefs.HasKey(tag + "isUnlockedEasy")){
				data.isUnlocked[0] = PlayerPrefs.GetInt(tag + "isUnlockedEasy")==1?true:false;
				data.isUnlocked[1] = PlayerPrefs.GetInt(tag + "isUnlockedMedium")==1?true:false;
				data.isUnlocked[2] = PlayerPrefs.GetInt(tag + "isUnlockedHard")==1?true:false;
				
			
				data.medal[0] = PlayerPrefs.GetInt(tag + "medalEasy");
				data.medal[1] = PlayerPrefs.GetInt(tag + "medalMedium");
				data.medal[2] = PlayerPrefs.GetInt(tag + "medalHard");
				
				data.bestTime[0] = PlayerPrefs.GetFloat(tag + "bestTimeEasy");
				data.bestTime[1] = PlayerPrefs.GetFloat(tag + "bestTimeMedium");
				data.bestTime[2] = PlayerPrefs.GetFloat(tag + "bestTimeHard");
			}
		}
	}
	
	public void Reset(){
		for(int i = 0; i < levelDescriptions.Count; i++){
			LevelDescription data = levelDescriptions[i];
			// Loops over the difficulties from EASY to HARD, using each value as the array index.
			for(PlayerSettings.Difficulty d = PlayerSettings.Difficulty.EASY; d <= PlayerSettings.Difficulty.HARD; d++){
				
				data.isUnlocked[(int)d] = true;				
				data.medal[(int)d] = 0;				
				data.bestTime[(int)d] = 0.0f;
			}
		}
		// Writes the cleared values to PlayerPrefs straight away.
		Save();
	}
	
	
	public void UnlockAll(){
		for(PlayerSettings.Difficulty d = PlayerSettings.Difficulty.EASY; d <= PlayerSettings.Difficulty.HARD; d++){
			UnlockAll(d);
		}
	}
	
	public void UnlockAll(PlayerSettings.Difficulty difficulty){
		for(int i = 0; i < levelDescriptions.Count; i++){
			LevelDescription data = levelDescriptions[i];
			data.isUnlocked[(int)difficulty] = true;
		}
	}
	
	/// <summary>
	/// A difficulty is available only when every level has a nonzero medal on the difficulty one
	/// step below; with no levels it is always available.
	/// </summary>
	public bool IsDifficultyAvailable(PlayerSettings.Difficulty difficulty){
		if(difficulty == PlayerSettings.Difficulty.EASY)return true;
		
		for(int i = 0; i < levelDescriptions.Count; i++){
			LevelDescription data = levelDescriptions[i];
			if(data.medal[(int)difficulty - 1] == 0) return false;
		}
		return true;
	}
	
	public static string FormatTime(float TimeValue, bool ShowFraction, float FractionDecimals)
	{
		string Result = "00:00:00";
		if (!ShowFraction) Result = "00:00";
		
		if (TimeValue > 0.0f)
		{
			System.TimeSpan t = System.TimeSpan.FromSeconds(TimeValue);
			// These are the TimeSpan components, so hours are not shown: 3725 seconds gives
			// minutes 2 and seconds 5.
			float Minutes = t.Minutes;
			float Seconds = t.Seconds;
			
			// Gives hundredths of a second: 75.25 seconds gives 7525 % 100 = 25, so with
			// ShowFraction and 2 decimals the result is "01:15:25".
			float Fraction = (TimeValue * 100) % 100;
			
			//This is a fix to prevent milliseconds displayed as 100
			if (Fraction >= 99.0f) Fraction = 0.0f;
			
			if (ShowFraction){
			 if (FractionDecimals == 2f) Result = string.Format("{0:00}:{1:00}:{2:00}", Minutes, Seconds, Fraction);else
			 Result = string.Format("{0:00}:{1:00}:{2:0}", Minutes, Seconds, Fraction);
			}
			else Result = string.Format("{0:00}:{1:00}", Minutes, Seconds);
		}
		
		// A zero or negative time returns the all-zero string in the chosen format.
		return Result;
	}
}
