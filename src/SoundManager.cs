/*
 * Keeps a single persistent sound player: the first instance survives scene loads, and later
 * copies destroy themselves. Effects play through NGUITools, background music loops on this
 * object's AudioSource, and the saved mute setting zeroes the global listener volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public AudioClip[] mSFX;
	public AudioClip[] mHeroesSFX;
	public AudioClip[] mEnemiesSFX;
	public AudioClip[] mGameSuccessSFX;
	public AudioClip[] mGameFailureSFX;
	public AudioClip[] mBGClips;
	
	private int mAudioSate = 1;
	
	public static SoundManager myInstance;
	
	void Awake(){
		
		if(myInstance == null){
			myInstance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
		
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void playSfx(AudioClip clip){
		NGUITools.PlaySound(clip);
		// The clip starts before this check; muting zeroes AudioListener.volume, which silences
		// all audio until unMute restores it.
		if(Utils.isSoudMuted()){
			AudioListener.volume = 0.0f;
		}
	}
	
	public void playSfx(int whichSound){
		AudioClip clip = mSFX[whichSound];
		NGUITools.PlaySound(clip);
		
		if(Utils.isSoudMuted()){
			AudioListener.volume = 0.0f;
		}
	}
	
	public void playBG(int whichSound){
		// Random.Range with ints excludes its upper bound, so any index from 0 to Length-1 can be
		// picked.
		AudioClip clip = mBGClips[Random.Range(0,mBGClips.Length)];
		if(clip != null) {
			if(Utils.isSoudMuted()){
				AudioListener.volume = 0.0f;
			}
			AudioSource source = gameObject.audio;
			source.clip = clip;
			source.loop = true;
			source.Play();
		}
	}
	
	public void stopBGSound(){
		AudioSource source = gameObject.audio;
		source.Stop();
	}
	
	public void mute(){
		AudioListener.volume = 0.0f;
	}
	
	public void unMute(){
		AudioListener.volume = 1.0f;
	}
	
	public void playLevelSuccessSFX(){
		playSfx(mGameSuccessSFX[Random.Range(0,mGameSuccessSFX.Length)]);
	}
	
	public void playLevelFailureSFX(){
		playSfx(mGameFailureSFX[Random.Range(0,mGameFailureSFX.Length)]);
	}
	
}
