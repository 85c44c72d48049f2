/*
 * Holds static game helpers: PlayerPrefs getters and setters, each setter saving at once, hex
 * color parsing, plain file I/O, and level JSON in mLevelData. updateLevelData edits that JSON and
 * writes it to level_data.txt under persistentDataPath. mLevelData must be loaded before
 * updateLevelData or getLevelScore runs. A load counter lets interstitials show on one load in
 * three.
 */
using UnityEngine;
using System.IO;
using System.Globalization;
using SimpleJSON;

public class Utils {

	private static string PREFS_SCORE_KEY = "score";
	private static string PREFS_SOUND_KEY = "audioState";
	private static string PREFS_BG_KEY = "bg";
	private static string PREFS_LEVEL_KEY = "level";
	private static string PREFS_FIRST_LAUNCH_KEY = "isFirst";
	private static string PREFS_HELP_KEY = "showHelp";
	private static string PREFS_LEVEL_10_HINT = "lev10Hint";
	private static string PREFS_LEVEL_1_HINT = "lev1Hint";
	
	public static JSONNode mLevelData;
	
	/// <summary>
	/// Keeps only the best score; an equal or lower score leaves the stored value untouched.
	/// </summary>
	public static void updateScore(int score){
		int oldScore = getScore();
		if(score > oldScore){
			PlayerPrefs.SetInt(PREFS_SCORE_KEY,score);
			PlayerPrefs.Save();
		}
	}
	
	public static int getScore(){
		return PlayerPrefs.GetInt(PREFS_SCORE_KEY,0);
	}
	

	public static bool isSoudMuted(){
		// A stored 1 means muted; a missing key reads as 0, so sound starts on.
		int audioState =  PlayerPrefs.GetInt(PREFS_SOUND_KEY,0);	
		return (audioState == 1 ? true : false);
	}
	
	public static void setSoundState(int val){
		PlayerPrefs.SetInt(PREFS_SOUND_KEY,val);
		PlayerPrefs.Save();
	}
	
	
	public static int getBGAudio(){
		return PlayerPrefs.GetInt(PREFS_BG_KEY,0);
	}
	
	public static void setBGAudio(int val){
		PlayerPrefs.SetInt(PREFS_BG_KEY,val);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Expects at least six hex digits in RRGGBB form with no leading #; "FF8000" gives (255,128,0)
	/// at full alpha.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
	
	public static void updateLevelToLoad(int level){
		PlayerPrefs.SetInt(PREFS_LEVEL_KEY,level);
		PlayerPrefs.Save();
	}
	
	public static int getLevelToLoad(){
		// Defaults to level 1 when nothing has been saved.
		return PlayerPrefs.GetInt(PREFS_LEVEL_KEY,1);		
	}
	
	public static bool isFirstLaunch(){
		// A missing key reads as 1, so this stays true until updateFirstLaunch(false) is stored.
		return (PlayerPrefs.GetInt(PREFS_FIRST_LAUNCH_KEY,1) == 1 ? true : false); 
	} 
	
	public static void updateFirstLaunch(bool val){
		PlayerPrefs.SetInt(PREFS_FIRST_LAUNCH_KEY, (val ? 1 : 0));
		PlayerPrefs.Save();
	}
	
	public static void writeToFile(string data,string filePath){
        StreamWriter writer = new StreamWriter(filePath);
        writer.Write(data);
        writer.Close();
    }
    public static string readFromFile(string path){
        StreamReader reader = new StreamReader(path);
        string data =  reader.ReadToEnd();
        reader.Close();
        return data;
    }
	
	/// <summary>
	/// Finds the level whose id matches and saves the whole document. isJustUnlock keeps score and
	/// stars, but the lock flag and the retry count, which grows by one per call, still change. If
	/// no id matches, nothing is written.
	/// </summary>
	public static void updateLevelData(int stars,int score,int levelID,bool isLocked,bool isJustUnlock){
		
		JSONArray levelsArr = mLevelData["data"]["levels"].AsArray;
		for(int i = 0;i < levelsArr.Count; i++){
			JSONNode node = levelsArr[i].AsObject;
		
			if(node["id"].AsInt == levelID){
				if(!isJustUnlock){
					node["score"].AsInt = score;
					node["stars"].AsInt = stars;
				}
				node["isLocked"].AsBool = isLocked;
				node["retries"].AsInt = (node["retries"].AsInt + 1);
				string path = Application.persistentDataPath+"/level_data.txt";
				writeToFile(mLevelData.ToString(),path);
				break;
			}
		}
	}
	
	
	public static int getTotalScore(){
		
		int totalScore = 0;
		
		if(mLevelData != null){
			
			JSONArray levelsArr = mLevelData["data"]["levels"].AsArray;
			for(int i = 0;i < levelsArr.Count; i++){
				JSONNode node = levelsArr[i].AsObject;
				if(!node["isLocked"].AsBool){
					totalScore += node["score"].AsInt; 
					Debug.Log("level: "+i+" score: "+totalScore);
				}
			}
		}
		
		return totalScore;
	}
	
	
	/// <summary>
	/// Sums over every unlocked level: each adds points for the star count (1 star 2, 2 stars 8, 3
	/// stars 24) plus its retries; with 2 stars and two unlocked levels of 1 and 3 retries, 8+1+8+3
	/// = 20.
	/// </summary>
	public static int getLevelScore(int level,int stars){
		
		int starPoint = 2;
		int extraStarPoint = 4;
		int thirdStarPoint = 8;
		
		int newScore = 0;
		
		JSONArray levelsArr = mLevelData["data"]["levels"].AsArray;
		for(int i = 0;i < levelsArr.Count; i++){
			JSONNode node = levelsArr[i].AsObject;
			if(!node["isLocked"].AsBool){
				
				if(stars == 1){
					newScore += (stars * starPoint);
				}
				
				if(stars == 2){
					newScore += (stars * extraStarPoint);
				}
				
				if(stars == 3){
					newScore += (stars * thirdStarPoint);
				}
				
				//plus retries point diff 
				newScore += node["retries"].AsInt;
				
			}
		}
		
		return newScore;
	}
	
	static int mAdCounter = 0;
	
	public static void onLevelLoaded(){
		// Counts 1, 2, 3 and wraps to 1 on the fourth load, so ads are allowed on the 1st, 4th and
		// 7th loads, and never before the first.
		mAdCounter ++;
		if(mAdCounter >= 4){
			mAdCounter = 1;
		}	
	}
	
	public static bool canShowInterstitialAds(){
		return (mAdCounter == 1);
	}
	
	public static bool isHelpShown(){
		// A missing key reads as 0, meaning help has not been seen.
		return (PlayerPrefs.GetInt(PREFS_HELP_KEY,0) == 0 ? false : true);
	}
	
	public static void setHelpSeen(){
		PlayerPrefs.SetInt(PREFS_HELP_KEY,1);
		PlayerPrefs.Save();
		
	}
	
	public static bool isLevel1FirstTime(){
		return (PlayerPrefs.GetInt(PREFS_LEVEL_1_HINT,0) == 0 ? true : false);
	}
	
	public static bool isLevel10FirstTime(){
		return (PlayerPrefs.GetInt(PREFS_LEVEL_10_HINT,0) == 0 ? true : false );
	}
	
	public static void setLevel1HintShown(){
		PlayerPrefs.SetInt(PREFS_LEVEL_1_HINT,1);
		PlayerPrefs.Save();
	}
	
	
	public static void setLevel10HintShown(){
		PlayerPrefs.SetInt(PREFS_LEVEL_10_HINT,1);
		PlayerPrefs.Save();
	}
	
	
}
