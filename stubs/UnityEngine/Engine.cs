// Stand-in for the Unity engine's player loop (UnityEngine): the host's part of running the
// scripts. Objects of the loaded scenes, Start/Update/LateUpdate, coroutines, Invoke, delayed
// Destroy, scene loading and input. Not Unity's API: the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool HasQuit;
		internal static readonly List<(MonoBehaviour owner, string method, float due)> Invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Routine> Routines = new List<Routine>();
		internal static readonly List<(Object target, float due)> Doomed = new List<(Object, float)>();
		internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
		internal static (string name, AsyncOperation op)? Loading;
		static readonly object[] None = Args(null);

		/// <summary>Starts over with no objects and the given save folder, as a new start of the player.</summary>
		public static void Reset(string persistentDataPath)
		{
			foreach (var g in Objects.ToList()) Object.Destroy(g);
			Invokes.Clear(); Routines.Clear(); Doomed.Clear(); Down.Clear(); Scenes.Clear();
			Loading = null; HasQuit = false;
			Time.time = 0; Time.timeScale = 1;
			Application.persistentDataPath = persistentDataPath;
			Application.loadedLevelName = "";
		}

		/// <summary>Holds the key down for the next frame.</summary>
		public static void Press(KeyCode key) { Down.Add(key); }

		/// <summary>Runs frames for that many seconds of real time, at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < seconds * 60; i++) Step();
		}

		public static void Step()
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				if (Call(b, "Start", None) is IEnumerator e) b.StartCoroutine(e);
			}
			foreach (var b in Live()) Call(b, "Update", None);
			foreach (var i in Invokes.Where(i => i.due <= Time.time).ToList())
			{
				Invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method, None);
			}
			foreach (var r in Routines.ToList())
				if (!r.owner || (r.Ready() && !r.Next())) Routines.Remove(r);
			foreach (var b in Live()) Call(b, "LateUpdate", None);
			foreach (var d in Doomed.Where(d => d.due <= Time.time).ToList())
			{
				Doomed.Remove(d);
				Object.Destroy(d.target);
			}
			Down.Clear();
			if (Loading is (string name, AsyncOperation op)) Load(name, op);
		}

		static void Load(string name, AsyncOperation op)
		{
			Loading = null;
			var kept = Objects.Where(g => g.kept).ToList();
			foreach (var g in Objects.Except(kept).ToList()) Object.Destroy(g);
			Scenes[name]();
			Application.loadedLevelName = name;
			op.isDone = true;
			foreach (var g in kept) Broadcast(g, "OnLevelWasLoaded");
		}

		internal static void Broadcast(GameObject g, string method)
		{
			foreach (var c in g.components.ToList()) Call(c, method, None);
		}

		static List<MonoBehaviour> Live()
		{
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		/// <summary>Calls a method by name, private ones too, as SendMessage, Invoke and StartCoroutine
		/// do; an exception in it is logged and the frame goes on, as in Unity.</summary>
		internal static object Call(object target, string method, object[] args)
		{
			var m = Method(target, method, args.Length);
			if (m == null) return null;
			if (args.Length == 1 && args[0] is IConvertible && !m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0]))
				args = new[] { Convert.ChangeType(args[0], m.GetParameters()[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}

		// The arguments of a call by name: none, or the one value given.
		internal static object[] Args(object value) { return value == null ? new object[0] : new[] { value }; }

		internal static MethodInfo Method(object target, string method, int parameters)
		{
			return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == parameters);
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			float until;

			public bool Ready()
			{
				switch (body.Current)
				{
					case WaitForSeconds _: return Time.time >= until;
					case AsyncOperation op: return op.isDone;
					case WWW www: return www.isDone;
					default: return true;
				}
			}

			public bool Next()
			{
				bool more;
				try { more = body.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); return false; }
				if (body.Current is WaitForSeconds w) until = Time.time + w.seconds;
				return more;
			}
		}
	}
}
