// Stand-in for the Unity engine's built-in components: Camera, 2D colliders and a point-only
// Physics2D.Raycast, Rigidbody2D (no simulation: the host moves bodies), SpriteRenderer, and
// AudioSource and AudioListener, which log what they would play.
namespace UnityEngine
{
	/// <summary>
	/// A 960x640 screen over a world 3 wide and 2 high, centred on the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		const float SCREEN_WIDTH = 960, SCREEN_HEIGHT = 640, WORLD_WIDTH = 3, WORLD_HEIGHT = 2;

		public static Camera main
		{
			get
			{
				foreach(GameObject go in Host.objects())
				{
					Camera camera = go.GetComponent<Camera>();
					if(camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / SCREEN_WIDTH - 0.5f) * WORLD_WIDTH, centre.y + (position.y / SCREEN_HEIGHT - 0.5f) * WORLD_HEIGHT, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(((position.x - centre.x) / WORLD_WIDTH + 0.5f) * SCREEN_WIDTH, ((position.y - centre.y) / WORLD_HEIGHT + 0.5f) * SCREEN_HEIGHT, position.z);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		internal abstract bool contains(Vector3 offset);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override bool contains(Vector3 offset)
		{
			return System.Math.Abs(offset.x) <= size.x / 2 && System.Math.Abs(offset.y) <= size.y / 2;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool contains(Vector3 offset)
		{
			return offset.x * offset.x + offset.y * offset.y <= radius * radius;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only the point is tested: the first enabled collider of an active object that holds it.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			foreach(GameObject go in Host.objects())
				foreach(Component component in go.mComponents)
				{
					Collider2D collider = component as Collider2D;
					if(collider != null && collider.enabled && collider.contains((Vector3)origin - go.transform.position))
						return new RaycastHit2D { collider = collider };
				}
			return new RaycastHit2D();
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("play " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("stop " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
