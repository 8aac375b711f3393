// Stand-in for Unity's runtime services (UnityEngine): time, input, log, resources, the
// application and its scenes, PlayerPrefs, WWW and the yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { None, A }

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.Down.Contains(key); }
		/// <summary>
		/// Same as GetKey in this stub: true for as long as the key is held, whereas Unity's
		/// GetKeyDown is true only in the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.Down.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		/// <summary>A PNG of the Resources folder beside the program, as a Texture2D; else null.</summary>
		public static Object Load(string path, Type type = null)
		{
			// The type argument is ignored and only a .png file is looked up, unlike Unity, which
			// loads assets of any kind by type.
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture2D(File.ReadAllBytes(file)) { name = path } : null;
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string persistentDataPath = Path.GetFullPath("save");
		public static string loadedLevelName = "";

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.Loading = (name, op);
			return op;
		}

		/// <summary>Writes a blank 1x1 PNG; nothing is rendered.</summary>
		public static void CaptureScreenshot(string filename)
		{
			var file = Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAG7buVgAAAABJRU5ErkJggg=="));
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit()
		{
			foreach (var g in Engine.Objects.ToArray()) Engine.Broadcast(g, "OnApplicationQuit");
			Engine.HasQuit = true;
		}
	}

	/// <summary>Kept in a JSON file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static string Store { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Read() { return File.Exists(Store) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Store)) : new Dictionary<string, string>(); }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static string GetString(string key) { return Read().GetValueOrDefault(key, ""); }

		public static void SetString(string key, string value)
		{
			var prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Store, JsonSerializer.Serialize(prefs));
		}
	}

	/// <summary>A real HTTP GET; it honours the proxy setting (http_proxy or HttpClient.DefaultProxy).
	/// The stand-in finishes the request when its result is first waited on.</summary>
	public class WWW
	{
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		byte[] bytes;
		string failure;
		bool done;

		public WWW(string url) { request = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetAsync(url); }

		void Finish()
		{
			if (done) return;
			done = true;
			try
			{
				var response = request.Result;
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { failure = e.GetBaseException().Message; }
		}

		/// <summary>
		/// Blocks until the response arrives and never reports false.
		/// </summary>
		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return failure; } }
		public string text { get { Finish(); return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Finish(); return new Texture2D(bytes); } }
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
}
