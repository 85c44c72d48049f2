/*
 * Configures a platform from its public fields. applyData moves the UIAnchor offset, sets the Y
 * and Z rotation, and scales and tweens the child named "plat". It then activates the object and,
 * if clickable, hides that child when it is clicked. The fields must be set before applyData runs,
 * and enableColliders separately hands the "hinge" child to physics.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	public int ID;
	public float posX;
	public float posY;
	public float posZ;
	public float rotZ;
	public float rotY;	
	public bool isTweening;
	public bool isClickable;
	public float twToX;
	public float twToY;
	public float twDuration;
	public float scaleX;
	public float scaleY;
	public float twFromRotZ;
	public float twToRotZ;
	
	/// <summary>
	/// Starts with an empty delegate, so invoking it needs no null check even when nothing has
	/// subscribed.
	/// </summary>
	public static event System.Action<int,GameObject> onPlatformDestroy = delegate{};
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void applyData(){
		
		//update the position
		UIAnchor anchor = GetComponent<UIAnchor>();
		anchor.relativeOffset.x = posX;
		anchor.relativeOffset.y = posY;
		
		//applt rotatio
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,rotY,rotZ);
		
		//apply scale
		applyScale();
		
		//apply tweenging
		enableTween1();
		
		gameObject.SetActive(true);
		
		if(isClickable){
			GameObject obj = gameObject.transform.FindChild("plat").gameObject;
			// The listener passes the clicked child, so onDestroy hides "plat" and not the whole
			// platform.
			UIEventListener.Get(obj).onClick += onDestroy;
		}
		
	}
	
	private void applyScale(){
		// A zero on either axis means no scale was given, and the sprite keeps its own scale.
		if(scaleX != 0 && scaleY != 0){
			GameObject plat = gameObject.transform.FindChild("plat").gameObject;
			SpriteRenderer render = plat.GetComponent<SpriteRenderer>();
			if(render != null){
				render.transform.localScale = new Vector3(scaleX,scaleY,0.0f);
			}
		}
	}
	
	
	private void enableTween1(){
		if(isTweening){
			GameObject plat = gameObject.transform.FindChild("plat").gameObject;
			TweenPosition tween = plat.GetComponent<TweenPosition>();
			if(tween != null){
				// The existing TweenPosition only gates this call; Begin sets the target (twToX,
				// twToY) and twDuration, and PingPong repeats the motion back and forth.
				TweenPosition twposition = TweenPosition.Begin(plat,twDuration,new Vector3(twToX,twToY,0.0f));
				twposition.style = UITweener.Style.PingPong;
			}
			
			TweenRotation twRot = plat.GetComponent<TweenRotation>();
			if(twRot != null){
				// The rotation tween is only reconfigured here, swinging Z between twFromRotZ and
				// twToRotZ.
				twRot.duration = twDuration;
				twRot.from = new Vector3(0.0f,0.0f,twFromRotZ);
				twRot.to = new Vector3(0.0f,0.0f,twToRotZ);
				twRot.style = UITweener.Style.PingPong;
			}
			
		}
	}
	
	public void enableColliders(){
		Transform hingeTrans = gameObject.transform.FindChild("hinge");
		if(hingeTrans) {
			hingeTrans.GetComponent<Rigidbody2D>().isKinematic = false;
			hingeTrans.GetComponent<BoxCollider2D>().enabled = true;
		}
	}
	
	public void onDestroy(GameObject obj){
		obj.SetActive(false);
	}
	
}
