/*
 * A singleton that survives scene loads and exposes two static events; onSnappedView and
 * onFilledView raise them for listeners such as Controller.
 */
using UnityEngine;

public class Eventhandler : MonoBehaviour
{

	public static Eventhandler myInstance;

	public static event System.Action SnappedViewEvent = delegate {};

	public static event System.Action FilledViewEvent = delegate {};

	void Awake()
	{
		// The first instance is kept across scenes; any later copy, for example from reloading a
		// scene, destroys itself.
		if(myInstance == null)
		{
			myInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static void onSnappedView()
	{
		if(SnappedViewEvent != null)
		{
			SnappedViewEvent();
		}
	}

	public static void onFilledView()
	{
		if(FilledViewEvent != null)
		{
			FilledViewEvent();
		}
	}





	
}
