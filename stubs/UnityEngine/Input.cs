// Stand-in for the Unity 4 engine: Input (set by the host one frame at a time; a pressed mouse is also touch 0).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324
	}

	public sealed class Input
	{
		static Vector3 mouse, lastTouch, nextMouse;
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
			mouse = lastTouch = nextMouse = Vector3.zero;
			down = held = up = nextDown = nextHeld = nextUp = false;
			keys.Clear();
			nextKeys.Clear();
		}

		internal static void BeginFrame()
		{
			lastTouch = mouse;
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
		public static bool GetMouseButton(int button) { return button == 0 && (held || down); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0 || held || down; } }
		public static bool anyKeyDown { get { return keys.Count > 0 || down; } }

		public static int touchCount { get { return down || held || up ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
			Vector2 delta = down ? Vector2.zero : (Vector2)(mouse - lastTouch);
			TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : delta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = mouse, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
	}
}
