// The engine player's part: registers the scenes, loads scene 0, runs frames and takes the typed commands.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class Player
{
	const int SettleFrames = 60;	// frames run after an input, so screens finish their animations
	static Dictionary<System.Reflection.FieldInfo, object> commonAtStart;	// CommonClass's statics at the first start

	/// <summary>A fresh start of the program: scenes, world, prefs file, scene 0.</summary>
	public static void Start(string prefsPath)
	{
		Host.RegisterScene(0, "Menu", MenuScene.Build);
		Host.RegisterScene(1, "GamePlay", GamePlayScene.Build);
		Host.Reset(prefsPath);
		// A new program run starts with the game's statics as the assembly loads them (as first seen here:
		// invoking the type initializer again through reflection does not re-run it).
		if (commonAtStart == null)
			commonAtStart = typeof(CommonClass).GetFields().ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<System.Reflection.FieldInfo, object> kv in commonAtStart)
			kv.Key.SetValue(null, kv.Value);
		if (!PlayerPrefs.HasKey("PingAddress"))
			PlayerPrefs.SetString("PingAddress", "127.0.0.1");
		Host.LoadScene(0);
		Host.Frames(5);
	}

	/// <summary>Runs one command line; returns what it printed (also written to the log it had).</summary>
	public static string Run(string line)
	{
		TextWriter log = Host.Log;
		StringWriter sw = new StringWriter();
		Host.Log = sw;
		try { Do(line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }
		catch (Exception e) { sw.WriteLine("error: " + e.Message); }
		finally { Host.Log = log; }
		string s = sw.ToString();
		log.Write(s);
		log.Flush();
		return s;
	}

	static void Do(string[] a)
	{
		if (a.Length == 0)
			return;
		switch (a[0])
		{
			case "tap":
				string name = string.Join(" ", a.Skip(1));
				// The newest of that name; an instance counts under its prefab's name ("GiftBox" finds "GiftBox(Clone)").
				GameObject go = Host.Objects.LastOrDefault(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)"));
				if (go == null)
					Host.Log.WriteLine("no active object " + name);
				else
					Drag(Host.ScreenPosition(go), Host.ScreenPosition(go), 0);
				break;
			case "click":
				Drag(At(a, 1), At(a, 1), 0);
				break;
			case "drag":
				Drag(At(a, 1), At(a, 3), 10);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
				Host.Frames(SettleFrames);
				break;
			case "wait":
				Host.Seconds(F(a[1]));
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (KeyValuePair<string, string> kv in Host.Prefs)
					Host.Log.WriteLine(kv.Key + " = " + kv.Value);
				break;
			case "quit":
				break;
			default:
				Host.Log.WriteLine("unknown command " + a[0]);
				break;
		}
	}

	static float F(string s)
	{
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>The screen point given by the two numbers from a[i].</summary>
	static Vector3 At(string[] a, int i)
	{
		return new Vector3(F(a[i]), F(a[i + 1]), 0);
	}

	/// <summary>Press, a held move in steps frames (none: a tap), release; then the screens settle.</summary>
	static void Drag(Vector3 from, Vector3 to, int steps)
	{
		Input.SetMouse(from);
		Input.PressMouse();
		Host.Frame();
		for (int i = 1; i <= steps; i++)
		{
			Input.SetMouse(Vector3.Lerp(from, to, (float)i / steps));
			Input.HoldMouse();
			Host.Frame();
		}
		Input.ReleaseMouse();
		Host.Frame();
		Host.Frames(SettleFrames);
	}

	static void Show()
	{
		TextWriter o = Host.Log;
		o.WriteLine("scene: " + Host.CurrentScene);
		List<GameObject> live = Host.Objects.Where(g => g.activeInHierarchy).ToList();
		foreach (ScreenManager sm in live.Select(g => g.GetComponent<ScreenManager>()).Where(sm => sm != null && sm.mcurGUIItemsManager != null))
		{
			Transform screen = sm.mcurGUIItemsManager.transform;
			o.WriteLine("screen: " + screen.name);
			o.WriteLine("  buttons: " + string.Join(" ", live.Where(b => b.GetComponent<GUIItemButton>() != null && b.transform.IsChildOf(screen)).Select(b => b.name)));
		}
		foreach (GameObject go in live)
		{
			GUIText gt = go.GetComponent<GUIText>();
			TextMesh tm = go.GetComponent<TextMesh>();
			string text = gt != null && gt.enabled ? gt.text : tm != null ? tm.text : null;
			if (!string.IsNullOrEmpty(text))
				o.WriteLine("  " + (go.transform.parent != null ? go.transform.parent.name + "/" : "") + go.name + ": " + text.Replace("\n", " / "));
		}
		o.WriteLine("coins: " + CurrencyHandler.Instance.Currency);
	}
}
