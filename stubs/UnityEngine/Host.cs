// Stand-in for the Unity 4 engine: the engine's player loop (World) and the API the console player and tests drive it by (Host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal const int RandomSeed = 12345;
		internal static bool quitRequested;

		public static TextWriter Log = Console.Out;
		// Exceptions thrown by the game's messages and coroutines (Unity logs them and goes on; so does this).
		public static readonly List<Exception> Errors = new List<Exception>();

		// A fresh world; registered scenes are kept.
		public static void Reset(string prefsPath)
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			quitRequested = false;
			StringWriter sw = Log as StringWriter;
			if (sw != null) sw.GetStringBuilder().Clear();
			Errors.Clear();
			Random.Seed(RandomSeed);
			PlayerPrefs.Load(prefsPath);
			Resources.cache.Clear();
		}

		public static void RegisterScene(int index, string name, Action build) { World.scenes[index] = new KeyValuePair<string, Action>(name, build); }
		public static void LoadScene(int index) { World.LoadNow(index); }
		public static string CurrentScene { get { return World.sceneName; } }

		public static void Frame() { World.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
		public static void Seconds(float realSeconds) { Frames((int)Math.Round(realSeconds * 60f)); }

		public static bool QuitRequested { get { return quitRequested; } }

		public static IEnumerable<GameObject> Objects
		{
			get
			{
				foreach (GameObject go in World.objects.ToArray())
					if (!go.destroyed && !go.IsAsset) yield return go;
			}
		}

		public static Vector3 ScreenPosition(GameObject go)
		{
			GUIElement g = go.GetComponent<GUIElement>();
			if (g != null) return g.ScreenPoint() + (Vector3)g.pixelInset.center;
			Camera cam = Camera.main;
			return cam != null ? cam.WorldToScreenPoint(go.transform.position) : go.transform.position;
		}

		// A prefab: an asset object that gets no messages and is not part of the world.
		public static GameObject NewPrefab(string name, Transform parent = null)
		{
			World.creatingAsset = true;
			try
			{
				var go = new GameObject(name);
				if (parent != null) go.transform.SetParent(parent, false);
				return go;
			}
			finally { World.creatingAsset = false; }
		}

		// Every PlayerPrefs entry (key, value as text), sorted by key.
		public static IEnumerable<KeyValuePair<string, string>> Prefs { get { return PlayerPrefs.AllEntries(); } }
	}

	internal static class World
	{
		internal static bool creatingAsset, building;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static int pendingLevel = -1;
		internal static string sceneName = "";

		internal static void Reset()
		{
			for (int pass = 0; pass < 3 && objects.Exists(g => !g.destroyed); pass++)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			pendingStart.Clear();
			deferred.Clear();
			destroys.Clear();
			Coroutine.all.Clear();
			Physics.Reset();
			building = creatingAsset = false;
			pendingLevel = -1;
			sceneName = "";
		}

		internal static void AddComponent(Component c)
		{
			components.Add(c);
			if (c is MonoBehaviour) pendingStart.Add(c);
		}

		// New components: Awake/OnEnable now (deferred while a scene is being built).
		internal static void Created(List<Component> list)
		{
			if (building) { deferred.AddRange(list); return; }
			foreach (Component c in list) Activate(c);
		}

		static void Activate(Component c)
		{
			if (c.destroyed || !c.go.activeInHierarchy || c.go.IsAsset || (building && !c.awoken)) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (!c.destroyed && c.IsEnabled && !c.enableCalled && c.go.activeInHierarchy)
			{
				c.enableCalled = true;
				Send(c, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			if (c.enableCalled)
			{
				c.enableCalled = false;
				Send(c, "OnDisable");
			}
			if (c is MonoBehaviour) Coroutine.StopAll((MonoBehaviour)c);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before != after && !go.IsAsset) Walk(go, after);
		}

		static void Walk(GameObject go, bool on)
		{
			foreach (Component c in go.components.ToArray())
				if (on) Activate(c); else Deactivate(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfRaw) Walk(child.gameObject, on);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b.destroyed || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.enableCalled)
			{
				b.enableCalled = true;
				Send(b, "OnEnable");
			}
			else if (!b.enabled && b.enableCalled)
			{
				b.enableCalled = false;
				Send(b, "OnDisable");
			}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			var key = (type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type k = type; m == null && k != typeof(MonoBehaviour) && k != null; k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
			return methods[key] = m;
		}

		internal static void Send(Component c, string message, object arg = null)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { arg }, null);
				// Any message whose method returns an IEnumerator is started here as a coroutine.
				// Unity does this only for some messages, such as Start, and not for Awake or
				// Update.
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			}
			catch (Exception e) { Report(e); }
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed && c.awoken) Send(c, message, arg);
		}

		internal static void Broadcast(string message, object arg)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed && c.awoken && !c.go.IsAsset) Send(c, message, arg);
		}

		internal static void Report(Exception e)
		{
			Host.Errors.Add(e);
			Host.Log.WriteLine("Exception: " + e);
		}

		// ---- the frame ----

		internal static void Frame()
		{
			Input.BeginFrame();
			Time.BeginFrame();
			for (int i = 0; i < pendingStart.Count; i++)
			{
				Component c = pendingStart[i];
				if (!c.started && !c.destroyed && c.awoken && c.IsEnabled && c.go.activeInHierarchy)
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			pendingStart.RemoveAll(c => c.started || c.destroyed);
			// No FixedUpdate message is sent, and physics advances once a frame by the frame's
			// deltaTime. Unity steps physics in fixed-length steps, zero or more a frame, with
			// FixedUpdate before each.
			Physics.Step(Time.deltaTime);	// as in the engine, before Update: what Update destroys is gone by the next step
			Run("Update");
			Coroutine.RunPhase(false);
			Run("LateUpdate");
			Coroutine.RunPhase(true);
			DestroyDue();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadNow(level);
			}
			Time.EndFrame();
			Input.EndFrame();
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
		}

		static void Run(string message)
		{
			foreach (Component c in components.ToArray())
				if (c.started && !c.destroyed && c.IsEnabled && c.go.activeInHierarchy) Send(c, message);
		}

		// ---- destroy and scene loading ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.NegativeInfinity));
		}

		static void DestroyDue()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var due = destroys.FindAll(d => d.Value <= Time.time);
				if (due.Count == 0) return;
				destroys.RemoveAll(d => d.Value <= Time.time);
				foreach (var d in due) DestroyNow(d.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				DestroyTree(go);
				Transform p = go.transform.parentRaw;
				if (p != null) p.children.Remove(go.transform);
			}
			else if (comp is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (comp != null)
			{
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.enableCalled)
			{
				c.enableCalled = false;
				Send(c, "OnDisable");
			}
			if (c is MonoBehaviour) Coroutine.StopAll((MonoBehaviour)c);
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
		}

		internal static int SceneIndex(string name)
		{
			foreach (var s in scenes)
				if (s.Value.Key == name) return s.Key;
			return -1;
		}

		// Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
		internal static void LoadNow(int index)
		{
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(index, out scene))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentRaw == null && !go.keepOnLoad && !go.IsAsset) DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			// No OnLevelWasLoaded message follows the build here. Unity 4 sends it, with the level
			// index, to the scripts once a level has loaded.
			sceneName = scene.Key;
			building = true;
			try { scene.Value(); }
			finally
			{
				building = false;
				var list = deferred.ToArray();
				deferred.Clear();
				foreach (Component c in list) Activate(c);
			}
		}
	}
}
