/*
 * Reads the "levels" text asset from Resources and parses it with SimpleJSON. parseLevel searches
 * data.levels for a matching id and fills a Level with heroes, enemies, platforms, tries, time
 * limit and hint. The characters and platforms it builds only carry values; Controller copies them
 * onto the real instances. parseLevelData must run before parseLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class LevelManager : MonoBehaviour {

	private JSONNode mJsonData;
	private string mLevelData = string.Empty;
	
	public void parseLevelData()
	{
		TextAsset txtData = Resources.Load("levels") as TextAsset;
		this.mLevelData = txtData.text;
		mJsonData = JSONNode.Parse(this.mLevelData);
	}

	public Level parseLevel(int levelNumber)
	{
		Level level = new Level();
		JSONArray arrayOfLevels = mJsonData["data"]["levels"].AsArray;
		JSONNode  levelData = null;
		for(int i=0;i < arrayOfLevels.Count;i++)
		{
			// The first level whose id matches is used; if none matches, the Level keeps its
			// defaults, with ID 0, empty lists and a time of 0.
			if(arrayOfLevels[i]["id"].AsInt == levelNumber)
			{
				levelData = arrayOfLevels[i].AsObject;
				break;
			}

		}
		if(levelData != null)
		{
			level.ID = levelData["id"].AsInt;
			level.mHeros = getCharactersInLevel(levelData,"heros");
			level.mEnemies = getCharactersInLevel(levelData,"enemies");
			level.mPlatforms = getPlatformsInLevel(levelData);
			level.mMinTries = levelData["minTries"].AsInt;
			level.mMaxTries = levelData["maxTries"].AsInt;
			level.mTime = levelData["timeToComplete"].AsInt;
			level.mHint = levelData["hint"].AsInt;
		}

		return level;
	}

	private List<Character> getCharactersInLevel(JSONNode levelJson,string key)
	{
		List<Character> characters = new List<Character>();
		JSONArray charJson = levelJson[key].AsArray;
		for(int i=0;i < charJson.Count;i++)
		{
			JSONNode characterJson = charJson[i].AsObject;
			Character character = new Character();
			character.ID = characterJson["id"].AsInt;
			// The shape is later used as an index into Character's sprite array, so the JSON must
			// hold 0 or 1.
			character.SHAPE = characterJson["shape"].AsInt;
			character.posX = characterJson["posX"].AsFloat;
			character.posY = characterJson["posY"].AsFloat;
			character.posZ = characterJson["posZ"].AsFloat;
			character.rotZ = characterJson["rotZ"].AsFloat;
			character.isTweening = characterJson["isTweening"].AsBool;
			character.twToX = characterJson["twToX"].AsFloat;
			character.twToY = characterJson["twToY"].AsFloat;
			character.twDuration = characterJson["twDuration"].AsFloat;
			character.twToRotZ = characterJson["twToRotZ"].AsFloat;
			character.twFromRotZ = characterJson["twFromRotZ"].AsFloat;

			characters.Add(character);
		}

		return characters;
	}

	public List<Platform> getPlatformsInLevel(JSONNode levelJson)
	{
		List<Platform> platforms = new List<Platform>();
		JSONArray platformsJson = levelJson["platforms"].AsArray;
		for(int i=0;i < platformsJson.Count;i++)
		{
			JSONNode platformJson = platformsJson[i].AsObject;
			Platform platform = new Platform();
			// The id selects the platform prefab by index in Controller.
			platform.ID = platformJson["id"].AsInt;
			platform.posX = platformJson["posX"].AsFloat;
			platform.posY = platformJson["posY"].AsFloat;
			// posZ is not read for platforms, so it keeps its default.
			platform.rotZ = platformJson["rotZ"].AsFloat;
			platform.rotY = platformJson["rotY"].AsFloat;
			platform.isTweening = platformJson["isTweening"].AsBool;
			platform.isClickable = platformJson["isClickable"].AsBool;
			platform.twToX = platformJson["twToX"].AsFloat;
			platform.twToY = platformJson["twToY"].AsFloat;
			platform.twDuration = platformJson["twDuration"].AsFloat;
			platform.twToRotZ = platformJson["twToRotZ"].AsFloat;
			platform.twFromRotZ = platformJson["twFromRotZ"].AsFloat;
			platform.scaleX = platformJson["scaleX"].AsFloat;
			platform.scaleY = platformJson["scaleY"].AsFloat;

			platforms.Add(platform);
		}
		
		return platforms;
	}

}
