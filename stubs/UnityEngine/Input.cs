// Stand-in for the Unity 4 engine: Input (set by the host one frame at a time; a pressed mouse is also touch 0).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's Stationary (2) and Canceled (4) phases are missing here.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode { Escape = 27, RightArrow = 275, LeftArrow = 276 }

	public sealed class Input
	{
		static Vector3 mouse, nextMouse;
		static bool down, held, up, nextDown, nextHeld, nextUp;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		// ---- set by the host for the next frame ----
		public static void SetMouse(Vector3 screenPos) { nextMouse = screenPos; }
		public static void PressMouse() { nextDown = nextHeld = true; }
		public static void HoldMouse() { nextHeld = true; }
		public static void ReleaseMouse() { nextUp = true; nextHeld = false; }
		public static void PressKey(KeyCode k) { nextKeys.Add(k); }

		internal static void Reset()
		{
			mouse = nextMouse = Vector3.zero;
			down = held = up = nextDown = nextHeld = nextUp = false;
			keys.Clear();
			nextKeys.Clear();
		}

		internal static void BeginFrame()
		{
			mouse = nextMouse;
			down = nextDown; held = nextHeld && !nextUp; up = nextUp;
			keys.Clear();
			keys.UnionWith(nextKeys);
		}

		internal static void EndFrame()
		{
			nextDown = nextHeld = nextUp = false;
			nextKeys.Clear();
		}

		// ---- read by the game ----
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 can ever be pressed here. Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && (held || down); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static int touchCount { get { return down || held || up ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
			// A held finger counts as moving.
			return new Touch { position = mouse, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Moved };
		}
	}
}
