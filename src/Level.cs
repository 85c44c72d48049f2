/*
 * Holds one level's data: hero, enemy and platform descriptions, time limit and hint index. On a
 * level-select button it also shows the number, lock and stars, and raises onLevelSelect when an
 * unlocked level is clicked.
 */
using UnityEngine;
using System.Collections.Generic;


public class Level : MonoBehaviour  {

	public static event System.Action<int> onLevelSelect = delegate {};

	public int ID;
	public List<Character> mHeros = new List<Character>();
	public List<Character> mEnemies = new List<Character>();
	public List<Platform> mPlatforms = new List<Platform>();
	public int mScore;
	public int mMinTries;
	public int mMaxTries;
	public int mStarsGained;
	public int mTime;
	public bool mIsLocked = true;
	public int mHint;

	// Use this for initialization
	void Start () {
	
	}

	public void updateLevelNum()
	{

		// Expects a child "bg" containing "level_num"; each call adds another click handler to
		// "bg".
		UIEventListener.Get(transform.FindChild("bg").gameObject).onClick += onSelect;
		GameObject child = transform.FindChild("bg").FindChild("level_num").gameObject;
		UILabel lbl = child.GetComponent<UILabel>();
		lbl.text = this.ID.ToString();
	}

	public void updateLock()
	{
		transform.FindChild("bg").FindChild("lock").gameObject.SetActive(this.mIsLocked);
	}

	public void showStars()
	{
		GameObject starContainerObj = transform.FindChild("bg").FindChild("stars").gameObject;

		// Stars are only switched on here; values outside 1 to 3 show none.
		if(this.mStarsGained == 1)
		{
			starContainerObj.transform.FindChild("star_1").gameObject.SetActive(true);
		}
		else if(this.mStarsGained == 2)
		{
			starContainerObj.transform.FindChild("star_1").gameObject.SetActive(true);
			starContainerObj.transform.FindChild("star_2").gameObject.SetActive(true);
		}
		else if(this.mStarsGained == 3)
		{
			starContainerObj.transform.FindChild("star_1").gameObject.SetActive(true);
			starContainerObj.transform.FindChild("star_2").gameObject.SetActive(true);
			starContainerObj.transform.FindChild("star_3").gameObject.SetActive(true);
		}
	}

	public void onSelect(GameObject obj)
	{
		Debug.Log("onselect: " + this.ID);
		// Clicks on locked levels are ignored.
		if(!this.mIsLocked && onLevelSelect != null)
		{
			onLevelSelect(this.ID);
		}
	}
	

}
