// Stand-in for Unity's engine components (UnityEngine): Camera, colliders and Physics.Raycast, AudioSource and AudioClip (silent), Renderer and Material, Animator, ParticleEmitter.
using System.Linq;
using StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				var all = Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
				// Falls back to any enabled camera when none is tagged MainCamera, unlike Unity,
				// which returns null.
				return all.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			// Ignores the direction and maxDistance and tests only BoxColliders by the origin's x
			// and y, unlike Unity's 3D cast.
			hitInfo = default;
			foreach (var go in Engine.SceneObjects.Reverse())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (var box in go.GetComponents<BoxCollider>())
				{
					var s = go.transform.localScale;
					var c = go.transform.position + box.center;
					if (box.enabled && System.Math.Abs(ray.origin.x - c.x) <= box.size.x * s.x / 2 && System.Math.Abs(ray.origin.y - c.y) <= box.size.y * s.y / 2)
					{
						hitInfo.point = ray.origin;
						hitInfo.transform = go.transform;
						return true;
					}
				}
			}
			return false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool loop;
		public float volume = 1f;
		public AudioClip clip;

		public void Play()
		{
		}

		public void Stop()
		{
		}
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public void Emit()
		{
		}
	}
}
