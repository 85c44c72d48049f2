// Stand-in for the Unity player: Application, Time and Input, and Host, its loop. Host is what the
// example and the tests call in place of the engine: scenes registered by name and built on
// LoadLevel, frames of a fixed step that run Start, Update, Invoke and coroutines, and input for one
// frame. The game never calls Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeatRate;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float time;

			public void step()
			{
				if(!steps.MoveNext())
				{
					sRoutines.Remove(this);
					return;
				}
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				// A plain yield waits for the next frame.
				time = Time.time + (wait != null ? wait.seconds : 0.01f);
			}
		}

		public const float STEP = 0.02f;
		internal static List<Invocation> sInvokes = new List<Invocation>();
		internal static List<Routine> sRoutines = new List<Routine>();
		internal static int sFrame;
		internal static string sNextScene;
		static List<Touch> sHeld = new List<Touch>();
		static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();

		public static bool quit { get; internal set; }

		public static void SetDataPath(string path)
		{
			Directory.CreateDirectory(path);
			Application.persistentDataPath = path;
		}

		public static void Register(string scene, Action build)
		{
			sScenes[scene] = build;
		}

		public static void Load(string scene)
		{
			Application.loadedLevelName = scene;
			sScenes[scene]();
		}

		/// <summary>
		/// The active objects, depth first in hierarchy order.
		/// </summary>
		public static IEnumerable<GameObject> objects()
		{
			foreach(GameObject root in GameObject.sRoots.ToArray())
				foreach(GameObject go in subtree(root))
					yield return go;
		}

		static IEnumerable<GameObject> subtree(GameObject go)
		{
			if(!go.activeSelf)
				yield break;
			yield return go;
			foreach(Transform child in go.transform.mChildren.ToArray())
				foreach(GameObject below in subtree(child.gameObject))
					yield return below;
		}

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach(GameObject go in objects())
				foreach(Component component in go.mComponents)
					if(component is MonoBehaviour)
						found.Add((MonoBehaviour)component);
			return found;
		}

		/// <summary>
		/// The key is down, or the touch is on the screen, for the next frame only; fingers held
		/// down come first in Input.touches.
		/// </summary>
		public static void Key(KeyCode key)
		{
			Input.sKey = key;
		}

		public static void Touch(TouchPhase phase, Vector2 position)
		{
			List<Touch> touches = new List<Touch>(sHeld);
			touches.Add(new Touch { phase = phase, position = position });
			Input.touches = touches.ToArray();
		}

		/// <summary>
		/// A touch begins there and the finger then stays down for the rest of the run.
		/// </summary>
		public static void Hold(Vector2 position)
		{
			Touch(TouchPhase.Began, position);
			sHeld.Add(new Touch { phase = TouchPhase.Stationary, position = position });
		}

		public static void Pause(bool isPaused)
		{
			foreach(MonoBehaviour behaviour in behaviours())
				behaviour.send("OnApplicationPause", isPaused);
		}

		public static void Run(float seconds)
		{
			for(int i = (int)Math.Round(seconds / STEP); i > 0 && !quit; i--)
				frame();
		}

		static void frame()
		{
			sFrame++;
			float now = Time.time + 0.001f;
			List<MonoBehaviour> running = behaviours();
			foreach(MonoBehaviour behaviour in running)
			{
				if(!behaviour.mStarted && behaviour.isRunning)
				{
					behaviour.mStarted = true;
					behaviour.send("Start");
				}
			}
			foreach(MonoBehaviour behaviour in running)
				if(behaviour.mStarted && behaviour.isRunning)
					behaviour.send("Update");
			foreach(Invocation invocation in sInvokes.ToArray())
			{
				if(invocation.time > now || !sInvokes.Contains(invocation))
					continue;
				if(invocation.repeatRate > 0 && !invocation.target.mDestroyed)
					invocation.time += invocation.repeatRate;
				else
					sInvokes.Remove(invocation);
				if(!invocation.target.mDestroyed)
					invocation.target.send(invocation.method);
			}
			foreach(Routine routine in sRoutines.ToArray())
			{
				if(routine.owner.mDestroyed || !routine.owner.gameObject.activeInHierarchy)
					sRoutines.Remove(routine);
				else if(routine.time <= now)
					routine.step();
			}
			Input.sKey = null;
			Input.touches = sHeld.ToArray();
			if(sNextScene != null)
			{
				foreach(GameObject root in GameObject.sRoots.ToArray())
					if(!root.mKeep)
						root.destroy();
				string scene = sNextScene;
				sNextScene = null;
				Load(scene);
			}
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Host.sNextScene = name;
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float time
		{
			get { return Host.sFrame * Host.STEP; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static KeyCode? sKey;

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return sKey == key;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}
}
