// Stand-in for Unity's objects (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the messages that the engine sends them. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only this one component is copied, onto a new object that has just a Transform;
			// Unity copies the whole object with its components and children. A GameObject passed
			// here fails this cast, where Unity copies it.
			var copy = (Component)original.MemberwiseClone();
			return new GameObject(original.name).Add(copy);
		}

		/// <summary>
		/// Destruction takes effect at once and no OnDestroy is sent, where Unity destroys at the
		/// end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o, float delay = 0)
		{
			if (delay > 0) { Engine.Doomed.Add((o, Time.time + delay)); return; }
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (var child in Engine.Objects.Where(c => c.transform.parent == g.transform).ToList()) Destroy(child);
				if (g.activeInHierarchy) Engine.Broadcast(g, "OnDisable");
				foreach (var c in g.components) c.destroyed = true;
				Engine.Objects.Remove(g);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Broadcast(this, value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Only an exact name matches here, where Unity also accepts a path with '/'.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		internal Component Add(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			// No Awake is sent, unlike Unity, which calls Awake before OnEnable.
			if (c is Behaviour && activeInHierarchy) Engine.Call(c, "OnEnable", Engine.Args(null));
			return c;
		}

		public void SendMessage(string method, object value = null)
		{
			var args = Engine.Args(value);
			if (!components.Any(c => c is MonoBehaviour && Engine.Method(c, method, args.Length) != null))
				Debug.LogError("SendMessage " + method + " has no receiver!");
			foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.Call(c, method, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing this sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string method, float time) { Engine.Invokes.Add((this, method, Time.time + time)); }

		public void StartCoroutine(string method, object value = null)
		{
			StartCoroutine((IEnumerator)Engine.Call(this, method, Engine.Args(value)));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, body = routine };
			if (r.Next()) Engine.Routines.Add(r);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var world = position;
			parentTransform = p;
			if (worldPositionStays) position = world;
		}

		public Vector3 position
		{
			// Only the parent's position is added here; Unity also applies the parent's rotation
			// and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void LookAt(Transform target)
		{
			var d = target.position - position;
			float rad = 180f / (float)Math.PI;
			rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * rad, (float)Math.Atan2(d.x, d.z) * rad, 0);
		}
	}
}
