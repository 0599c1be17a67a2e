// Stand-in for the Unity 4 engine: Application, Time, Debug, PlayerPrefs, Resources, Ping, WWW, WWWForm.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Application
	{
		public static int targetFrameRate = -1;

		// Applied at the end of the current frame.
		public static void LoadLevel(int index) { World.pendingLevel = index; }
		public static void LoadLevel(string name)
		{
			int index = World.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else World.pendingLevel = index;
		}

		public static void OpenURL(string url) { Host.Log.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			if (Host.quitRequested) return;
			Host.quitRequested = true;
			World.Broadcast("OnApplicationQuit", null);
		}
	}

	// Each frame lasts 1/60 s of real time; game time runs timeScale times as fast.
	public sealed class Time
	{
		const float Frame = 1f / 60f;
		static float mDeltaTime = Frame, mTime, mRealtime;
		static int mFrameCount;
		static float mTimeScale = 1f;

		public static float deltaTime { get { return mDeltaTime; } }
		public static float time { get { return mTime; } }
		public static float timeScale { get { return mTimeScale; } set { mTimeScale = Math.Max(0f, value); } }
		public static float realtimeSinceStartup { get { return mRealtime; } }
		public static int frameCount { get { return mFrameCount; } }

		internal static void Reset() { mDeltaTime = Frame; mTime = mRealtime = 0f; mFrameCount = 0; mTimeScale = 1f; }
		internal static void BeginFrame() { mDeltaTime = Frame * mTimeScale; }
		internal static void EndFrame() { mTime += mDeltaTime; mRealtime += Frame; mFrameCount++; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Host.Log.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Log.WriteLine("Error: " + message); }
	}

	// Kept in a file (key<TAB>type<TAB>value a line, key and value URL-escaped), written through on every change.
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		internal static void Load(string prefsPath)
		{
			path = prefsPath;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[0]), v = Uri.UnescapeDataString(p[2]);
				if (p[1] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static string Text(object v) { return Convert.ToString(v, CultureInfo.InvariantCulture); }

		internal static IEnumerable<KeyValuePair<string, string>> AllEntries()
		{
			var keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string k in keys) yield return new KeyValuePair<string, string>(k, Text(values[k]));
		}

		public static void Save()
		{
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var kv in values)
				sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kv.Value is int ? "int" : kv.Value is float ? "float" : "string").Append('\t').Append(Uri.EscapeDataString(Text(kv.Value))).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		static void Set(string key, object value) { values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
	}

	// Files under Resources/ beside the program: a text file (.xml, .txt) gives a TextAsset; any other name a placeholder AudioClip.
	public sealed class Resources
	{
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// The same name gives the same object, as in Unity.
		public static Object Load(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string name = Path.GetFileName(path), file = Path.Combine(root, path);
			if (File.Exists(file + ".xml")) o = new TextAsset(File.ReadAllText(file + ".xml"), name);
			else if (File.Exists(file + ".txt")) o = new TextAsset(File.ReadAllText(file + ".txt"), name);
			else o = new AudioClip { name = name };
			return cache[path] = o;
		}
	}

	// Really asks whether the address answers (ICMP; where that is not allowed, a TCP connect that is answered or refused).
	// Like a phone's ping to an unreachable address, a ping that gets no answer never becomes done.
	public sealed class Ping
	{
		const int TimeoutMs = 1000;
		readonly Task<bool> task;

		public Ping(string address) { task = Task.Run(() => Answers(address)); }

		// Waits for the answer (at most the timeout), so a run gives the same result however fast the frames go.
		public bool isDone { get { return task.Result; } }

		// Like the engine's, it pings an IP address only: anything else never answers (and is not looked up).
		static bool Answers(string address)
		{
			if (!System.Net.IPAddress.TryParse(address, out _)) return false;
			try
			{
				using (var p = new System.Net.NetworkInformation.Ping())
					return p.Send(address, TimeoutMs).Status == IPStatus.Success;
			}
			catch (PingException e) when (e.InnerException is SocketException && ((SocketException)e.InnerException).SocketErrorCode != SocketError.AccessDenied)
			{
				return false;
			}
			catch (Exception)
			{
				using (var client = new TcpClient())
				{
					try { return client.ConnectAsync(address, 80).Wait(TimeoutMs); }
					catch (Exception e)
					{
						SocketException se = (e.InnerException ?? e) as SocketException;
						return se != null && se.SocketErrorCode == SocketError.ConnectionRefused;
					}
				}
			}
		}
	}

	// file:// URLs are read; any other URL ends with an error (no network). Images come out blank.
	public sealed class WWW
	{
		public WWW(string url)
		{
			if (url == null || !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) error = "unreachable";
			else
			{
				try { File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { error = e.Message; }
			}
		}

		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public Texture2D texture { get { return new Texture2D(64, 64, TextureFormat.RGB24, false); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
	}

	public sealed class WWWForm
	{
		public void AddField(string fieldName, string value) { }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { }
	}
}
