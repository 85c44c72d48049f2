/*
 * Shows the end-of-level screen: a show overload picks a title from the star count and turns the
 * screen on, then a coroutine reveals one star every half second.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoard : MonoBehaviour {

	public GameObject mScreen;
	public GameObject mNextLevelBtn;
	public UILabel mTitle;
	public GameObject[] mStars;
	private int mStarIndex;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// On success a star count outside 0-3 keeps the previous title; on failure the next-level
	/// button is hidden, and nothing here shows it again.
	/// </summary>
	public void show(bool isSuccess,int stars){
		
		if(isSuccess){
			
			if(stars == 0){
				mTitle.text = "Just Did It!!!";
			}else if(stars == 1){
				mTitle.text = "Not Bad!";
			}else if(stars == 2){
				mTitle.text = "Cool";
			}else if(stars == 3){
				mTitle.text = "Wow, Awesome!";
			}
			
		}else{
			mTitle.text = "Nooo...!\nTry Again";
			mNextLevelBtn.SetActive(false);
		}
		
		mScreen.SetActive(true);
		StartCoroutine(showStars(stars));
	}
	
	public void show(int stars){
		
		if(stars == 1){
			mTitle.text = "Not Bad!";
		}else if(stars == 2){
			mTitle.text = "Cool";
		}else if(stars == 3){
			mTitle.text = "Wow, Awesome!";
		}else{
			mTitle.text = "Oops!!";
		}
		
		
		mScreen.SetActive(true);
		StartCoroutine(showStars(stars));
		
	}
	
	/// <summary>
	/// Reveals mStars[0] through mStars[stars-1]; with 3 stars they appear at 0.5, 1.0 and 1.5
	/// seconds, and zero or negative stars show none.
	/// </summary>
	private IEnumerator showStars(int stars){
		int index = 0;
		int loop = stars;
		while(loop> 0){
		yield return new WaitForSeconds(0.5f);	
		mStars[index].SetActive(true);
		index ++;
		loop --;
		}
	}
	
}
