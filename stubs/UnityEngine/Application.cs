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
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return World.sceneIndex; } }
		public static string loadedLevelName { get { return World.sceneName; } }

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
		public static float unscaledDeltaTime { get { return Frame; } }
		public static int frameCount { get { return mFrameCount; } }

		internal static void Reset() { mDeltaTime = Frame; mTime = mRealtime = 0f; mFrameCount = 0; mTimeScale = 1f; }
		internal static void BeginFrame() { mDeltaTime = Frame * mTimeScale; }
		internal static void EndFrame() { mTime += mDeltaTime; mRealtime += Frame; mFrameCount++; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Host.Log.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Host.Log.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { World.Report(exception); }
	}

	// Kept in a file (key<TAB>type<TAB>value a line), written through on every change.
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
				string key = Unescape(p[0]), v = Unescape(p[2]);
				if (p[1] == "int") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "float") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static string Text(object v) { return v is float ? ((float)v).ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }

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
				sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value is int ? "int" : kv.Value is float ? "float" : "string").Append('\t').Append(Escape(Text(kv.Value))).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		static void Set(string key, object value) { values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	// Files under Host.ResourcesPath: text files give a TextAsset; any other name a placeholder AudioClip.
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };

		public static Object Load(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o)) return o;
			string file = Find(path);
			string name = Path.GetFileName(path);
			if (file != null)
			{
				byte[] bytes = File.ReadAllBytes(file);
				o = new TextAsset(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'), bytes, name);
			}
			else
				o = new AudioClip { name = name };
			return cache[path] = o;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		static string Find(string path)
		{
			string full = Path.Combine(Host.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string ext in textExtensions)
				if (File.Exists(full + ext)) return full + ext;
			return null;
		}
	}

	// Really asks whether the address answers (ICMP; where that is not allowed, a TCP connect that is answered or refused).
	// Like a phone's ping to an unreachable address, a ping that gets no answer never becomes done.
	public sealed class Ping
	{
		const int TimeoutMs = 1000;
		readonly Task<int> task;

		public Ping(string address)
		{
			ip = address;
			task = Task.Run(() => RoundTrip(address));
		}

		public string ip { get; private set; }

		// Waits for the answer (at most the timeout), so a run gives the same result however fast the frames go.
		public bool isDone { get { task.Wait(); return task.Result >= 0; } }
		public int time { get { return task.IsCompleted ? task.Result : -1; } }

		// Like the engine's, it pings an IP address only: anything else never answers (and is not looked up).
		static int RoundTrip(string address)
		{
			if (!System.Net.IPAddress.TryParse(address, out _)) return -1;
			try
			{
				using (var p = new System.Net.NetworkInformation.Ping())
				{
					PingReply r = p.Send(address, TimeoutMs);
					return r.Status == IPStatus.Success ? (int)r.RoundtripTime : -1;
				}
			}
			catch (PingException e) when (e.InnerException is SocketException && ((SocketException)e.InnerException).SocketErrorCode != SocketError.AccessDenied)
			{
				return -1;
			}
			catch (Exception)
			{
				return TcpRoundTrip(address);
			}
		}

		static int TcpRoundTrip(string address)
		{
			var watch = System.Diagnostics.Stopwatch.StartNew();
			using (var client = new TcpClient())
			{
				try
				{
					if (!client.ConnectAsync(address, 80).Wait(TimeoutMs)) return -1;
				}
				catch (AggregateException e)
				{
					SocketException se = e.InnerException as SocketException;
					if (se == null || se.SocketErrorCode != SocketError.ConnectionRefused) return -1;
				}
				catch (SocketException) { return -1; }
			}
			return (int)watch.ElapsedMilliseconds;
		}
	}

	// file:// URLs are read; any other URL ends with an error (no network).
	public sealed class WWW
	{
		readonly byte[] mBytes;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try { mBytes = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { error = e.Message; }
			}
			else
				error = "unreachable";
		}

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get; private set; }
		public byte[] bytes { get { return mBytes ?? new byte[0]; } }
		public string text { get { return mBytes == null ? "" : Encoding.UTF8.GetString(mBytes); } }
		public Texture2D texture { get { return new Texture2D(mBytes == null ? 8 : 64, mBytes == null ? 8 : 64); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
	}

	public sealed class WWWForm
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(CultureInfo.InvariantCulture); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
		public void AddBinaryData(string fieldName, byte[] contents) { fields[fieldName] = contents; }
	}
}
