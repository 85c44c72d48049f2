/*
 * Runs one play session. Start parses the level JSON, builds platform, hero and enemy objects from
 * the chosen level, and turns their physics on 0.3 s later. A repeating timer counts
 * mTimeRemaining down. When the last enemy falls, that timer is swapped for a one-second 3-2-1
 * countdown, and the level is won only if no hero falls before it ends. Both outcomes pass through
 * onGameOver, which stores stars through Utils, shows the ScoreBoard and hides every spawned
 * object. While enabled it listens for character falls and view snap/fill events, and it pauses
 * the clock and sound on snap or app pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class Controller : MonoBehaviour {

	public UILabel mCounterLabel;
	public UILabel mTimerLabel;
	public List<GameObject> mHeros = new List<GameObject>();
	public List<GameObject> mEnemies = new List<GameObject>();
	public List<GameObject> mPlatforms = new List<GameObject>();
	/// <summary>
	/// Spawned objects, kept so they can be enabled, counted and hidden later; mActiveEnemies
	/// shrinks as enemies fall.
	/// </summary>
	private List<GameObject> mActivePlatforms = new List<GameObject>();
	private List<GameObject> mActiveHeros = new List<GameObject>();
	private List<GameObject> mActiveEnemies = new List<GameObject>();
	public List<GameObject> mHints = new List<GameObject>();
	public int mLevelToLoad = 1;
	public GameObject mSoundBtn;

	private Level mLevel;
	private LevelManager mLevelManager;
	/// <summary>
	/// Countdown value after the last enemy falls; it stays 3 until the first countdown tick, which
	/// onCharacterDown uses to spot a hero falling before the countdown starts.
	/// </summary>
	private int mCounter = 3;
	private ScoreBoard mScoreBoard;
	private SoundManager mSoundMgr;
	private AdHelper mAdHelper;
	private int mTimeRemaining ;
	private bool mIsHeroDown = false;
	private bool mIsGameOver = false;

	void OnEnable()
	{
		Character.onCharacterFall += onCharacterDown;
		Eventhandler.SnappedViewEvent += onSnapView;
		Eventhandler.FilledViewEvent += onFillView;
	}

	void OnDisable()
	{
		Character.onCharacterFall -= onCharacterDown;
		Eventhandler.SnappedViewEvent -= onSnapView;
		Eventhandler.FilledViewEvent -= onFillView;
	}

	void Start ()
	{
		GameObject adObj = GameObject.Find("AdHelper");
		if(adObj != null)
		{
			mAdHelper = adObj.GetComponent<AdHelper>();
			mAdHelper.RequestInterstitial();
		}

		mLevelManager = GetComponent<LevelManager>();
		// Must run before loadLevel, since parseLevel reads the parsed JSON.
		mLevelManager.parseLevelData();
		mScoreBoard = gameObject.GetComponent<ScoreBoard>();
		mLevelToLoad = Utils.getLevelToLoad();
		// A stored level of 0 is treated as level 1.
		if(mLevelToLoad == 0)
			mLevelToLoad = 1;
		loadLevel();
		// First tick after 1 s, then every 0.5 s, so mTimeRemaining drops by two per second: a 30
		// is displayed until it reaches 0 about 16 s later.
		InvokeRepeating("startTimer",1,0.5f);
		initSoundMgr();
	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) ) 
		{ 
			onBackPressed();
			mSoundMgr.stopBGSound();
		}
	}

	private void initSoundMgr()
	{
		GameObject soundObj = GameObject.Find("SoundManager");
		if(soundObj != null)
		{
			mSoundMgr = soundObj.GetComponent<SoundManager>();
			int bgAudio = Utils.getBGAudio();
			// The stored background track is swapped between 0 and 1 after each use, so successive
			// scene starts alternate tracks.
			mSoundMgr.playBG(bgAudio) ;
			Utils.setBGAudio(bgAudio == 0 ? 1: 0);

			bool isMuted = Utils.isSoudMuted();
			// Only the muted case changes the button; otherwise its sprite is left as it is.
			if(isMuted)
			{
				mSoundBtn.GetComponent<UISprite>().spriteName = "Sound_off";
			}
		}
	}

	public void onBackPressed()
	{
		Application.LoadLevel("LevelScene");
		mSoundMgr.stopBGSound();
	}


	private void loadLevel()
	{
		int levelId = mLevelToLoad;
		mLevel = mLevelManager.parseLevel(levelId);

		// Hints appear only on the first play of levels 1 and 10; mLevel.mHint picks which hint,
		// and hideHints clears all of them after 3 s.
		if(levelId == 1 && Utils.isLevel1FirstTime())
		{
			mHints[mLevel.mHint].SetActive(true);
			Invoke("hideHints",3);
			Utils.setLevel1HintShown();
		}
		if(levelId == 10 && Utils.isLevel10FirstTime())
		{
			mHints[mLevel.mHint].SetActive(true);
			Invoke("hideHints",3);
			Utils.setLevel10HintShown();
		}

		for(int i=0;i < mLevel.mPlatforms.Count;i++)
		{
			Platform platform = mLevel.mPlatforms[i];
			// Platform data from the JSON is copied field by field onto the new instance before
			// applyData positions it.
			GameObject childObject = instantiatePlatform(platform.ID);
			Platform childPlatform = childObject.GetComponent<Platform>();
			childPlatform.posX = platform.posX;
			childPlatform.posY = platform.posY;
			childPlatform.posZ = platform.posZ;
			childPlatform.rotZ = platform.rotZ;
			childPlatform.rotY = platform.rotY;
			childPlatform.isTweening = platform.isTweening;
			childPlatform.isClickable = platform.isClickable;
			childPlatform.twToX = platform.twToX;
			childPlatform.twToY = platform.twToY;
			childPlatform.twDuration  = platform.twDuration;
			childPlatform.twFromRotZ = platform.twFromRotZ;
			childPlatform.twToRotZ = platform.twToRotZ;
			childPlatform.scaleX = platform.scaleX;
			childPlatform.scaleY = platform.scaleY;
			childPlatform.applyData();

			mActivePlatforms.Add(childObject);
		}

		for(int i=0;i < mLevel.mHeros.Count;i++)
		{
			Character character = mLevel.mHeros[i];
			// Character prefabs hold the Character on a child, so it is found with
			// GetComponentInChildren, matching how applyData moves the parent.
			GameObject childObject = instatiateCharacter(character.ID,true);
			Character childCharacter = childObject.GetComponentInChildren<Character>();
			childCharacter.posX = character.posX;
			childCharacter.posY = character.posY;
			childCharacter.posZ = character.posZ;
			childCharacter.rotZ = character.rotZ;
			childCharacter.isTweening = character.isTweening;
			childCharacter.twToX = character.twToX;
			childCharacter.twToY = character.twToY;
			childCharacter.twDuration  = character.twDuration;
			childCharacter.twFromRotZ = character.twFromRotZ;
			childCharacter.twToRotZ = character.twToRotZ;
			childCharacter.SHAPE = character.SHAPE;
			childCharacter.applyData();
		
			mActiveHeros.Add(childObject);
		}

		for(int i=0;i < mLevel.mEnemies.Count;i++)
		{
			Character character = mLevel.mEnemies[i];
			GameObject oChildObject = instatiateCharacter(character.ID,false);
			Character childCharacter = oChildObject.GetComponentInChildren<Character>();
			childCharacter.posX = character.posX;
			childCharacter.posY = character.posY;
			childCharacter.posZ = character.posZ;
			childCharacter.rotZ = character.rotZ;
			childCharacter.isTweening = character.isTweening;
			childCharacter.twToX = character.twToX;
			childCharacter.twToY = character.twToY;
			childCharacter.twDuration  = character.twDuration;
			childCharacter.twFromRotZ = character.twFromRotZ;
			childCharacter.twToRotZ = character.twToRotZ;
			childCharacter.SHAPE = character.SHAPE;
			childCharacter.applyData();

			mActiveEnemies.Add(oChildObject);
		}

		// Objects stay with colliders off and non-kinematic physics off until enableObjects runs
		// 0.3 s later.
		Invoke("enableObjects",0.3f);
		// Set after spawning, ready for the timer's first tick 1 s after Start.
		mTimeRemaining = mLevel.mTime;

	}

	private void enableObjects()
	{
		for(int i=0;i < mActiveHeros.Count;i++)
		{
			GameObject oChildObject = mActiveHeros[i];
			Character childCharacter = oChildObject.GetComponentInChildren<Character>();
			childCharacter.enableCollider();
		}

		for(int i=0;i < mActiveEnemies.Count;i++)
		{
			GameObject oChildObject = mActiveEnemies[i];
			Character childCharacter = oChildObject.GetComponentInChildren<Character>();
			childCharacter.enableCollider();
		}
		for(int i=0;i < mActivePlatforms.Count;i++)
		{
			GameObject childObject = mActivePlatforms[i];
			Platform childPlatform = childObject.GetComponent<Platform>();
			childPlatform.enableColliders();
		}
	}

	private void hideHints()
	{
		for(int i=0;i < mHints.Count;i++)
		{
			mHints[i].SetActive(false);
		}
	}

	private GameObject instantiatePlatform(int id)
	{
		// The id is an index into the prefab list and is stored on the instance so falls can be
		// matched back to it.
		GameObject childObject = NGUITools.AddChild(gameObject, mPlatforms[id]);
		Platform childPlatform = childObject.GetComponent<Platform>();
		childPlatform.ID = id;
		return childObject;
	}
	private GameObject instatiateCharacter(int id,bool isHero)
	{
		GameObject childObject = NGUITools.AddChild(gameObject, isHero? mHeros[id]: mEnemies[id]);
		Character childCharacter = childObject.GetComponentInChildren<Character>();
		childCharacter.ID = id;
		return childObject;
	}

	public void replay()
	{
		Application.LoadLevel("GameScene");
	}
	public void onLevelScreen()
	{
		Application.LoadLevel("LevelScene");
		mSoundMgr.stopBGSound();
	}

	public void onNextLevel()
	{
		int levelId = mLevel.ID + 1;
		// Levels wrap after 25: finishing level 25 leads to level 1.
		if(levelId > 25)
			levelId = 1;
		Utils.updateLevelToLoad(levelId);
		Application.LoadLevel("GameScene");
	}

	public void onToggleSound()
	{
		bool isMuted = Utils.isSoudMuted();
		Debug.Log("isMuted: "+ isMuted );
		if(isMuted)
		{
			mSoundMgr.unMute();
			// The stored sound state is 1 when muted and 0 when not, matching what isSoudMuted
			// reads.
			Utils.setSoundState(0);
			mSoundBtn.GetComponent<UISprite>().spriteName = "Sound_on";
		}
		else
		{
			mSoundMgr.mute();
			Utils.setSoundState(1);
			mSoundBtn.GetComponent<UISprite>().spriteName = "Sound_off";
			
		}
	}

	public void onCharacterDown(GameObject obj,bool isEnemy)
	{
		Character character = obj.GetComponent<Character>() ;
		if(isEnemy)
		{
			// Matches on the Character of each enemy's child named "enemy"; ID is the prefab
			// index, so the first active enemy with that ID is removed, one per fall report.
			GameObject enemy = mActiveEnemies.Find(p=>p.transform.FindChild("enemy").GetComponent<Character>().ID == character.ID);
			if(enemy != null)
			{
				mActiveEnemies.Remove(enemy);
				// With no enemies left, the level clock stops and the countdown starts after 1 s.
				if(mActiveEnemies.Count == 0)
				{
					CancelInvoke("startTimer");
					InvokeRepeating("startCountDown",1,1);
				}
			} 

		}
		else
		{
			mIsHeroDown = true;
			// A hero falling before the countdown's first tick loses at once; later falls are
			// picked up by startCountDown via mIsHeroDown.
			if(mCounter == 3)
				onGameOver(false);
		}

	}

	/// <summary>
	/// Trace with no hero down: ticks show 3, 2, 1, then 0, and the fourth tick wins, about 4 s
	/// after the last enemy fell. A fallen hero while the counter is non-zero loses on the next
	/// tick.
	/// </summary>
	private void startCountDown()
	{
		mCounterLabel.text = mCounter.ToString();

		if(mCounter != 0 && mIsHeroDown)
		{
			onGameOver(false);
			CancelInvoke("startCountDown");
		}

		if(mCounter == 0 && !mIsHeroDown)
		{

			mCounterLabel.text = mCounter.ToString();
			CancelInvoke("startCountDown");
			onGameOver(true);
		}

		mCounter --;
	}

	private void onGameOver(bool isSuccess)
	{
		// Blocks onFillView and OnApplicationPause from restarting the timer.
		mIsGameOver = true;
		CancelInvoke("startTimer");
		CancelInvoke("startCountDown");
		if(isSuccess)
		{
			mAdHelper.ShowInterstitial();
			mSoundMgr.playLevelSuccessSFX();
			int winRate = calculateWinRate();
			// Records the stars for this level, then writes zeros for the next level ID with its
			// final flag set.
			Utils.updateLevelData(winRate,Utils.getLevelScore(mLevel.ID,winRate),mLevel.ID,false,false);
			Utils.updateLevelData(0,0,mLevel.ID+1,false,true);
			gameObject.GetComponent<ScoreBoard>().show(true,winRate);



		}
		else
		{
			mSoundMgr.playLevelFailureSFX();
			gameObject.GetComponent<ScoreBoard>().show(false, 0);
		}

		hideAllElements();
	}

	private void hideAllElements()
	{
		mCounterLabel.text = string.Empty;
		foreach(GameObject obj in mActiveHeros)
		{
			obj.SetActive(false);
		}

		foreach(GameObject obj in mActiveEnemies)
		{
			obj.SetActive(false);
		}
		foreach(GameObject obj in mActivePlatforms)
		{
			obj.SetActive(false);
		}
	}

	private int calculateWinRate()
	{
		int _3Star = 3;
		int _2Star = 2;
		int _1Star = 1;
		int _0Star = 0;

		 int winRate = _0Star;
		// Integer thresholds. Example with mTime 30: 3 stars need at least 22 left, 2 stars 15, 1
		// star 7, anything less gives 0.
		int winTime_3Star = mLevel.mTime * 75/100;
		int winTime_2Star = mLevel.mTime * 50/100;
		int winTime_1Star = mLevel.mTime * 25/100;


		if(mTimeRemaining >= winTime_3Star)
		{
			winRate = _3Star;
		}
		else if (mTimeRemaining >= winTime_2Star && mTimeRemaining < winTime_3Star)
		{
			winRate = _2Star;
		}
		else if (mTimeRemaining >= winTime_1Star && mTimeRemaining < winTime_2Star)
		{
			winRate = _1Star;
		}
		else 
		{
			winRate = _0Star;
		}

		

		return winRate;
	}

	private void startTimer()
	{
		mTimerLabel.text = mTimeRemaining.ToString();
		// The value is shown before it is decremented, so 0 appears on screen on the tick that
		// ends the game as a loss.
		if(mTimeRemaining == 0)
		{
			CancelInvoke("startTimer");
			onGameOver(false);
		}

		mTimeRemaining --;
	}

	/// <summary>
	/// Snapping the view pauses the clock and the sound. Filling it resumes them, but not the clock
	/// once the game is over or the last enemy is down, nor the sound if the player muted it.
	/// </summary>
	private void onSnapView()
	{
		mSoundMgr.mute();
		CancelInvoke("startTimer");
	}

	private void onFillView()
	{
		if(!Utils.isSoudMuted())
		{
			mSoundMgr.unMute();
		}

		if(!mIsGameOver && mActiveEnemies.Count > 0)
			InvokeRepeating("startTimer",1,0.5f);
	}

	void OnApplicationPause(bool isPaused)
	{
		// Same handling as onSnapView and onFillView, applied to app pause and resume.
		if(isPaused)
		{
			mSoundMgr.mute();
			CancelInvoke("startTimer");
		}
		else
		{
			if(!Utils.isSoudMuted())
			{
				mSoundMgr.unMute();
			}
			
			if(!mIsGameOver && mActiveEnemies.Count > 0)
				InvokeRepeating("startTimer",1,0.5f);
		}
	}




}
