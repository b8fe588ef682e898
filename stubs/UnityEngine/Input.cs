// Stand-in for the Unity engine (not Unity): the input that the host sets for the coming frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Return, Space, LeftArrow, RightArrow, A, D }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		// The tilt; it stays until the host sets another.
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		// The host's calls: each holds for the coming frame only.
		public static void Press(KeyCode key) { down.Add(key); }

		public static void Release(KeyCode key) { up.Add(key); }

		public static void Tap(Vector2 position, TouchPhase phase = TouchPhase.Began)
		{
			touches = touches.Append(new Touch { position = position, phase = phase }).ToArray();
		}

		public static void Click(Vector3 position)
		{
			mousePosition = position;
			mouseDown = true;
		}

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
			touches = new Touch[0];
			mouseDown = false;
		}
	}
}
