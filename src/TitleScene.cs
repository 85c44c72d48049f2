/*
 * Runs the title screen: Escape quits the application, onPlay loads "LevelScene", and Start looks
 * up the AdHelper and SoundManager objects by name.
 */
using UnityEngine;

public class TitleScene : MonoBehaviour {

	public GameObject mSignInBtn;
	public GameObject mLeaderboardBtn;
	
	
	private SoundManager mSoundMgr;
	private AdHelper mAdHelper;
	
	void OnEnable(){
		
	}
	
	void OnDisable(){
	}
	
	// Use this for initialization
	void Start () {
		
		// GameObject.Find matches only active objects, so a missing or inactive object leaves the
		// field null.
		GameObject adHelperGO = GameObject.Find("AdHelper");
		if(adHelperGO != null){
			mAdHelper = adHelperGO.GetComponent<AdHelper>();
		}
		
		GameObject soundGameObject = GameObject.Find("SoundManager");
		if(soundGameObject != null){
			mSoundMgr = soundGameObject.GetComponent<SoundManager>();
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape)) {
				onBackPressed ();
		}
		
	}
	
	public void onBackPressed(){
		Application.Quit();
	}
	
	public void onPlay(){
		Debug.Log("play");
		Application.LoadLevel("LevelScene");
	}
	
	public void onHelp(){
	}
	
	public void onShowLeaderboard(){
	}
	
	void onPlaServiceActive(){
		updateSignOnStatatus();
	}

	void onPlayeServiceLogin(bool isSuccess){
		updateSignOnStatatus();
	}
	
	void updateSignOnStatatus(){
		
	}
	
	public void toggleSignIn(){
		
		Debug.Log("here");
			
		
	}
	
	
	
}
