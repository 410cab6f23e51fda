// Stand-in for the Unity engine: cameras, physics, animation, sound, particles, text and materials.
// Nothing is drawn or heard: what starts is printed instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
	}

	// A box of the given size around its object's position.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps (Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
		}

		// Distance along a unit direction to where the ray enters the box; none where it starts inside or misses.
		internal float? Entry (Vector3 origin, Vector3 direction)
		{
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			Vector3 c = transform.position;
			float[] low = { c.x - size.x / 2, c.y - size.y / 2, c.z - size.z / 2 }, high = { c.x + size.x / 2, c.y + size.y / 2, c.z + size.z / 2 };
			if (Enumerable.Range(0, 3).All(i => o[i] > low[i] && o[i] < high[i]))
				return null;
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < low[i] || o[i] > high[i])
						return null;
					continue;
				}
				float t1 = (low[i] - o[i]) / d[i], t2 = (high[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : (float?)null;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// This moves by the whole motion with no collision and returns nothing, unlike Unity,
		/// whose Move stops at colliders and returns collision flags.
		/// </summary>
		public void Move (Vector3 motion) => transform.position += motion;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) => Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);

		// The nearest enabled collider of an active object along the ray, within the distance and the layer mask.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = default;
			Vector3 unit = direction * (1 / Vector3.Distance(direction, Vector3.zero));
			bool found = false;
			foreach (Collider c in Engine.components.OfType<Collider>())
			{
				if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				if (c.Entry(origin, unit) is float d && d <= distance)
				{
					distance = d;
					hitInfo = new RaycastHit { transform = c.transform, point = origin + unit * d, distance = d, collider = c };
					found = true;
				}
			}
			return found;
		}
	}

	public class AnimationClip : Object
	{
		public readonly float length;
		public AnimationClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public AnimationClip clip;
	}

	// Holds clips by name; one plays at a time, for its length divided by its state's speed.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip playing;
		float end;
		public AnimationClip clip;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public void AddClip (AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
		public bool isPlaying => playing != null && Time.time < end;

		public bool Play () => clip != null && Start(clip, this[clip.name]?.speed ?? 1);

		public bool Play (string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				Engine.Print("The animation state " + animation + " could not be played because it couldn't be found!");
			return s != null && Start(s.clip, s.speed);
		}

		/// <summary>
		/// This plays the clip at once with no blending, unlike Unity, which fades between clips.
		/// </summary>
		public bool CrossFade (string animation) => Play(animation);
		public void Stop () => playing = null;
		/// <summary>
		/// The body is empty here, unlike Unity, which rewinds the animations.
		/// </summary>
		public void Rewind () { }

		// A clip that is already playing goes on from where it is.
		bool Start (AnimationClip c, float speed)
		{
			if (isPlaying && playing == c)
				return true;
			playing = c;
			end = Time.time + c.length / speed;
			Engine.Print("animation: " + c.name);
			return true;
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		float level = 1, end;
		public AudioClip clip;
		public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }
		public bool isPlaying => Time.time < end;
		public void Stop () => end = 0;

		public void Play ()
		{
			if (!enabled || clip == null)
				return;
			end = Time.time + clip.length;
			Engine.Print("sound: " + clip.name);
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// The body is empty, so nothing starts emitting, unlike Unity's ParticleSystem.Play.
		/// </summary>
		public void Play () { }
	}

	public class TextMesh : Component
	{
		string shown;
		public float characterSize = 1;

		public string text
		{
			get => shown;
			set
			{
				if (value != shown)
					Engine.Print("text: " + value.Replace("\n", " / "));
				shown = value;
			}
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// This is always true here, and Find below gives a shader for any name, unlike Unity,
		/// where Find returns null for a name it does not know.
		/// </summary>
		public bool isSupported => true;
		// A blank placeholder: there is no renderer to compile it for.
		public static Shader Find (string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material (Shader shader) { this.shader = shader; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetFloat (string propertyName, float value) => properties[propertyName] = value;
		public void SetVector (string propertyName, Vector2 vector) => properties[propertyName] = vector;
		public void SetColor (string propertyName, Color color) => properties[propertyName] = color;
		public float GetFloat (string propertyName) => properties.TryGetValue(propertyName, out object v) ? (float)v : 0;
		public Vector2 GetVector (string propertyName) => properties.TryGetValue(propertyName, out object v) ? (Vector2)v : default;
		public Color GetColor (string propertyName) => properties.TryGetValue(propertyName, out object v) ? (Color)v : new Color(1, 1, 1);
	}

	public class RenderTexture : Object { }

	public static class Graphics
	{
		// Stands in for the renderer: nothing is drawn.
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat) { }
	}
}
