// Stand-in for the NGUI members that the game calls: labels, sprites, the anchor, the click
// listener, the 2D sprite animation, the position and rotation tweens and NGUITools. Global
// namespace, as NGUI has it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

/// <summary>
/// On its first Update it places its object at the container's position (the screen's centre
/// without one) plus relativeOffset times the screen's world size, then stays put.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public GameObject container;
	public Vector2 relativeOffset;
	private bool mPlaced;

	void Update()
	{
		if(mPlaced)
			return;
		mPlaced = true;
		Camera camera = Camera.main;
		Vector3 size = camera.ScreenToWorldPoint(new Vector3(960, 640)) - camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 centre = container ? container.transform.position : camera.ScreenToWorldPoint(new Vector3(480, 320));
		transform.position = new Vector3(centre.x + relativeOffset.x * size.x, centre.y + relativeOffset.y * size.y, transform.position.z);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	/// <summary>
	/// The host calls this when a user clicks the object.
	/// </summary>
	public void OnClick()
	{
		if(onClick != null)
			onClick(gameObject);
	}
}

/// <summary>
/// Play shows the frames once, in turn, on the object's SpriteRenderer.
/// </summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	const float FRAME_TIME = 0.1f;

	public Sprite[] frames;
	private int mFrame = -1;
	private float mNextTime;

	public void Play()
	{
		mFrame = 0;
		mNextTime = Time.time;
	}

	void Update()
	{
		if(mFrame < 0 || Time.time < mNextTime)
			return;
		if(mFrame >= frames.Length)
		{
			mFrame = -1;
			return;
		}
		GetComponent<SpriteRenderer>().sprite = frames[mFrame++];
		mNextTime = Time.time + FRAME_TIME;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style;
	public float duration = 1;
	protected float mStartTime;

	void Start()
	{
		mStartTime = Time.time;
	}

	void Update()
	{
		float factor = duration > 0 ? (Time.time - mStartTime) / duration : 1;
		if(style == Style.Once)
			factor = System.Math.Min(factor, 1);
		else if(style == Style.Loop)
			factor -= (float)System.Math.Floor(factor);
		else
			factor = 1 - System.Math.Abs(factor % 2 - 1);
		onUpdate(factor);
	}

	protected abstract void onUpdate(float factor);

	protected static Vector3 lerp(Vector3 from, Vector3 to, float factor)
	{
		return from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// Gets or adds the tween and restarts it from the current local position to pos.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>();
		if(tween == null)
			tween = go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.mStartTime = Time.time;
		return tween;
	}

	protected override void onUpdate(float factor)
	{
		transform.localPosition = lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void onUpdate(float factor)
	{
		transform.eulerAngles = lerp(from, to, factor);
	}
}

public static class NGUITools
{
	/// <summary>
	/// Instantiates the prefab under parent at local position zero.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	public static void PlaySound(AudioClip clip)
	{
		Debug.Log("sound " + clip.name + " at volume " + AudioListener.volume);
	}
}
