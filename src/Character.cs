/*
 * A tappable game piece that switches between a round and a square form, each with its own
 * collider, animation frames and default sprite. Controller copies level values into the public
 * fields, calls applyData to place the parent object, and later calls enableCollider to start
 * physics. Update watches every touch, raycasts each new one, and toggles the shape when this
 * piece is hit. It raises the static onCharacterFall event once, when the piece drops below the
 * bottom of the screen.
 */
using UnityEngine;

public class Character : MonoBehaviour
{

	public int SHAPE = Constants.SHAPE_SQUARE;

	public bool mIsEnemy = false;
	public Sprite[] mDefFrames;
	public Sprite[] mRoundAnimFrames;
	public Sprite[] mSquareAnimFrames;

	public AudioClip mSFX;

	public static event System.Action<GameObject,bool> onCharacterFall = delegate {};

	public int ID;
	public float posX;
	public float posY;
	public float posZ;
	public float rotZ;
	public float rotY;
	public bool isTweening ;
	public float twToX ;
	public float twToY ;
	public float twDuration ;

	public float scaleX;
	public float scaleY;

	public float twFromRotZ ;
	public float twToRotZ ;


	private Rigidbody2D mRigidBody;
	private BoxCollider2D mBoxCollider;
	private CircleCollider2D mCircleCollider;
	private UI2DSpriteAnimation mAnimator;
	private bool mIsSelected = false;
	/// <summary>
	/// World position of the screen's bottom-left corner, taken once in Start; only its y is used,
	/// as the line a fall is measured against.
	/// </summary>
	private Vector3  CameraLeftPos ;
	/// <summary>
	/// Latches after the first report, so onCharacterFall fires at most once per instance.
	/// </summary>
	private bool mIsFallNotified = false;
	private SoundManager mSoundMgr;

	void Start ()
	{
		initSoundMgr();
		CameraLeftPos = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0));

		mBoxCollider = gameObject.GetComponent<BoxCollider2D>();
		mCircleCollider = gameObject.GetComponent<CircleCollider2D>();
		mAnimator = gameObject.GetComponent<UI2DSpriteAnimation>();
		mRigidBody = gameObject.GetComponent<Rigidbody2D>();
	}

	void Update ()
	{
		if(transform.position.y < CameraLeftPos.y && !mIsFallNotified)
		{
			mIsFallNotified = true;
			if(onCharacterFall != null)
				onCharacterFall(gameObject,mIsEnemy);
		}

		// Every Character runs this loop over the same touches; the raycast in detectTouch makes
		// only the piece under the finger toggle.
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				detectTouch(touch);
				if(mIsSelected)
				{
					onTouch(); 
				}
			}
			if(touch.phase == TouchPhase.Ended)
			{
				mIsSelected = false;
			}
		}
	}

	public void applyData()
	{
		// Components are fetched again here because Controller calls this right after
		// instantiation, before Start has run.
		mBoxCollider = gameObject.GetComponent<BoxCollider2D>();
		mCircleCollider = gameObject.GetComponent<CircleCollider2D>();
		mAnimator = gameObject.GetComponent<UI2DSpriteAnimation>();
		mRigidBody = gameObject.GetComponent<Rigidbody2D>();

		// Placement goes to the parent object: its UIAnchor positions it at posX/posY relative to
		// the grandparent, and only the z rotation is replaced.
		GameObject parentObject = gameObject.transform.parent.gameObject;
		UIAnchor anchor = parentObject.GetComponent<UIAnchor>();
		anchor.container =  parentObject.transform.parent.gameObject;
		anchor.relativeOffset.x = posX;
		anchor.relativeOffset.y = posY;
		parentObject.transform.eulerAngles = new Vector3 (parentObject.transform.eulerAngles.x, parentObject.transform.eulerAngles.y, rotZ);
	}

	public void enableCollider()
	{
		// mDefFrames is indexed by SHAPE, so SHAPE must be 0 or 1, as defined in Constants.
		gameObject.GetComponent<SpriteRenderer>().sprite = mDefFrames[SHAPE];
		if(SHAPE == Constants.SHAPE_ROUND)
		{
			mCircleCollider.enabled = true;
			mAnimator.frames = mRoundAnimFrames; 
		}
		else if(SHAPE == Constants.SHAPE_SQUARE)
		{
			mBoxCollider.enabled = true;
			mAnimator.frames = mSquareAnimFrames; 
		}

		// Turning off kinematic mode hands the piece over to gravity and collisions.
		mRigidBody.isKinematic = false;
	}

	private void onTouch()
	{
		// Sound plays only on the square-to-round change. Example: a tap on SHAPE 1 sets SHAPE to
		// 0, swaps to the circle collider and shows mDefFrames[0].
		if(SHAPE == Constants.SHAPE_ROUND)
		{
			SHAPE = Constants.SHAPE_SQUARE;
			mBoxCollider.enabled = true;
			mCircleCollider.enabled = false;
			mAnimator.frames =  mSquareAnimFrames;

		}
		else if (SHAPE == Constants.SHAPE_SQUARE)
		{
			playSound();
			SHAPE = Constants.SHAPE_ROUND;
			mBoxCollider.enabled = false;
			mCircleCollider.enabled = true;
			mAnimator.frames =  mRoundAnimFrames;
		}
		gameObject.GetComponent<SpriteRenderer>().sprite = mDefFrames[SHAPE];
		mAnimator.Play();
	}

	private void detectTouch(Touch touch)
	{
		mIsSelected = false;
		// A zero direction turns the raycast into a point test at the touch's world position.
		RaycastHit2D rayCastHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position),Vector2.zero);

		if(rayCastHit.collider !=null && rayCastHit.collider.gameObject.Equals(gameObject) )
		{

			Debug.Log("Touched it");
			mIsSelected = true;
		}
	}

	private void playSound()
	{
		mSoundMgr.playSfx(mSFX);
	}

	private void initSoundMgr()
	{
		// Looks the manager up by object name; if none exists, mSoundMgr stays unset.
		GameObject soundObj = GameObject.Find("SoundManager");
		if(soundObj != null)
		{
			mSoundMgr = soundObj.GetComponent<SoundManager>();
		}
	}
}
