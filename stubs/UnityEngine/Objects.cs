// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum Space { World, Self }

	public class Object
	{
		internal bool destroyed;
		public string name;
		public HideFlags hideFlags;

		static bool Dead (Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool (Object o) => !Dead(o);
		public static bool operator == (Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object other && this == other;
		public override int GetHashCode () => base.GetHashCode();

		// Takes effect at the end of the frame.
		public static void Destroy (Object o) { if (!Dead(o)) Engine.toDestroy.Add(o); }
		public static void DestroyImmediate (Object o) { if (!Dead(o)) o.Kill(); }
		internal virtual void Kill () { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			Engine.components.Add(c);
			if (!Engine.building && activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public Animation animation => GetComponent<Animation>();
		internal bool activeInHierarchy => activeSelf && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);

		// An inactive object's components get Awake when it is first activated.
		public void SetActive (bool value)
		{
			// Deactivating only clears the flag here; Unity also calls OnDisable on the object's
			// enabled behaviours.
			activeSelf = value;
			if (value && !Engine.building)
				Engine.AwakenActive();
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		internal override void Kill ()
		{
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Kill();
			foreach (Component c in components.ToList())
				c.Kill();
			transform.parent = null;
			Engine.objects.Remove(this);
			base.Kill();
		}
	}

	public class Component : Object
	{
		internal bool awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();

		public void SendMessage (string methodName)
		{
			bool found = false;
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
				found |= Engine.Call(b, methodName);
			if (!found)
				Engine.Print("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only OnDisable is sent on removal here; Unity also sends OnDestroy to a destroyed
		/// behaviour that had been active.
		/// </summary>
		internal override void Kill ()
		{
			if (this is Behaviour b && b.enabled && awake)
				Engine.Call(this, "OnDisable");
			gameObject.components.Remove(this);
			Engine.components.Remove(this);
			base.Kill();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool started;

		public bool enabled
		{
			get => on;
			// Turning a behaviour back on sends nothing here, while Unity calls OnEnable.
			set
			{
				if (on && !value && awake)
					Engine.Call(this, "OnDisable");
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message) => Engine.Print(message?.ToString());

		// Runs the body at once up to its first yield; the engine resumes it each frame it is due.
		public void StartCoroutine (IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// The parent's localScale is left out of the world position here; Unity's position
			// includes the parent's scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public void Translate (Vector3 translation) => position += rotation * translation;
		public void Translate (float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate (float x, float y, float z, Space relativeTo) => position += relativeTo == Space.World ? new Vector3(x, y, z) : rotation * new Vector3(x, y, z);
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z));
		public void LookAt (Transform target) => LookAt(target.position);

		public void LookAt (Vector3 worldPosition)
		{
			if (worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
