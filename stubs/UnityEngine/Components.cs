// Stand-in for the Unity engine (UnityEngine.dll), which is not rebuilt: the built-in components.
// Camera, raycasts against colliders, Rigidbody, GUI elements, text, renderers, particles, audio and
// Animation. Nothing is drawn or heard; collisions are delivered by the host (Host.Collide).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.SceneComponents<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		/// <summary>Orthographic: from the screen point on the camera's plane, along its forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (position.x / Screen.width * 2 - 1) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * new Vector3(x, y, 0), r * Vector3.forward);
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest hit among the enabled colliders of active objects.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			foreach (Collider c in Host.SceneComponents<Collider>())
				if (c.enabled && c.Intersect(ray, out float distance) && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = distance };
			return hitInfo.collider != null;
		}

		/// <summary>The host delivers no collision between the two.</summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;

		internal abstract bool Intersect(Ray ray, out float distance);
	}

	/// <summary>Size and centre scaled by the transform; rotation is not applied.</summary>
	public sealed class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 scale = transform.localScale;
			Vector3 middle = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) / 2;
			float near = 0, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { middle.x - Math.Abs(half.x), middle.y - Math.Abs(half.y), middle.z - Math.Abs(half.z) };
			float[] hi = { middle.x + Math.Abs(half.x), middle.y + Math.Abs(half.y), middle.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) near = float.PositiveInfinity;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && hi[0] > lo[0] && hi[1] > lo[1] && hi[2] > lo[2];
		}
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override bool Intersect(Ray ray, out float distance)
		{
			Vector3 s = transform.localScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 toCentre = transform.position - ray.origin;
			float along = Vector3.Dot(toCentre, ray.direction);
			float gap = toCentre.magnitude * toCentre.magnitude - along * along;
			distance = Math.Max(0, along - (float)Math.Sqrt(Math.Max(0, r * r - gap)));
			return gap <= r * r && along + r >= 0;
		}
	}

	/// <summary>The frame moves the body by its velocity; there is no other physics.</summary>
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		/// <summary>One physics step of the force.</summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }

		internal override void Tick() { transform.position = transform.position + velocity * Time.deltaTime; }
	}

	public sealed class Collision
	{
		public GameObject gameObject;
	}

	public sealed class ControllerColliderHit { }

	public class GUIElement : Behaviour
	{
		internal virtual Rect ScreenRect() { return new Rect(); }

		/// <summary>Inside the element's screen rectangle.</summary>
		public bool HitTest(Vector3 screenPosition) { return ScreenRect().Contains(screenPosition); }
	}

	/// <summary>On screen at the transform's position in viewport units times the screen's size, plus
	/// pixelInset.</summary>
	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;

		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Font font;
		public Material material = new Material();
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public sealed class Font : Object { }

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		/// <summary>Recorded in Host.sounds.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.sounds.Add(clip == null ? "Null" : clip.name); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public sealed class AnimationState
	{
		public float speed = 1;
		public float time;
		internal bool playing;
	}

	/// <summary>A state is made for each clip name asked for; Play runs it, its time advancing by
	/// speed times deltaTime each frame.</summary>
	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		/// <summary>Stops the others; the state keeps its time.</summary>
		public bool Play(string animation)
		{
			foreach (AnimationState s in states.Values) s.playing = false;
			this[animation].playing = true;
			return true;
		}

		internal override void Tick()
		{
			if (!enabled) return;
			foreach (AnimationState s in states.Values)
				if (s.playing) s.time += s.speed * Time.deltaTime;
		}

		internal override Component Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = states.ToDictionary(p => p.Key, p => new AnimationState { speed = p.Value.speed, time = p.Value.time, playing = p.Value.playing });
			return copy;
		}
	}
}
