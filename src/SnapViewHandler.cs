/*
 * Swaps between the game view and the snapped view when Eventhandler raises its snapped or filled
 * events.
 */
using UnityEngine;



public class SnapViewHandler : MonoBehaviour {

	public GameObject mGameView;
	public GameObject mSnapView;
	
	void OnEnable(){
		Eventhandler.SnappedViewEvent += onEnableSnappedView;
		Eventhandler.FilledViewEvent += onEnableFilledView;
	}
	
	/// <summary>
	/// Unsubscribing mirrors OnEnable, so the static events do not call a disabled or destroyed
	/// handler.
	/// </summary>
	void OnDisable(){
		Eventhandler.SnappedViewEvent -= onEnableSnappedView;
		Eventhandler.FilledViewEvent -= onEnableFilledView;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void onEnableSnappedView(){
		mGameView.SetActive(false);
		mSnapView.SetActive(true);
	}
	
	void onEnableFilledView(){
		mGameView.SetActive(true);
		mSnapView.SetActive(false);
	}

}
