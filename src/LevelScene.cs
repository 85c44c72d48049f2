using UnityEngine;
using SimpleJSON;

/// <summary>
/// The level list. On first launch the levels resource is copied to level_data.txt, which then holds
/// the progress. One button is added per level, and selecting an unlocked one opens GameScene.
/// </summary>
public class LevelScene : MonoBehaviour {

	public GameObject mLevelPrefab;
	public GameObject mGrid;

	void OnEnable(){
		Level.onLevelSelect += onLevelSelect;
	}

	void OnDisable(){
		Level.onLevelSelect -= onLevelSelect;
	}

	void Start () {
		string path = Application.persistentDataPath+"/level_data.txt";
		if(Utils.isFirstLaunch()){
			TextAsset txtData = Resources.Load("levels") as TextAsset;
			Utils.writeToFile(txtData.text,path);
			Utils.updateFirstLaunch(false);
		}
		Utils.mLevelData = JSONNode.Parse(Utils.readFromFile(path));

		JSONArray levelsArr = Utils.mLevelData["data"]["levels"].AsArray;
		for(int i = 0;i < levelsArr.Count; i++){
			JSONNode node = levelsArr[i].AsObject;
			Level level = NGUITools.AddChild(mGrid, mLevelPrefab).GetComponent<Level>();
			level.ID = node["id"].AsInt;
			level.mIsLocked = node["isLocked"].AsBool;
			level.mStarsGained = node["stars"].AsInt;
			level.updateLevelNum();
			level.updateLock();
			level.showStars();
		}
	}

	private void onLevelSelect(int levelId){
		Utils.updateLevelToLoad(levelId);
		Application.LoadLevel("GameScene");
	}
}
