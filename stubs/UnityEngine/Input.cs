// Stand-in for Unity's Input: keys, buttons, axes, touches and tilt, set by the player's typed commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly List<Touch> s_Touches = new List<Touch>();

		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		// a button is held when set, or when the axis of that name is pushed (as the axis' keys would be)
		public static bool GetButton(string buttonName)
		{
			float v;
			return s_Buttons.Contains(buttonName) || (s_Axes.TryGetValue(buttonName, out v) && v != 0f);
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static int touchCount { get { return s_Touches.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Count) throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		// hooks for the player
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) s_Held.Add(key);
			else { s_Held.Remove(key); s_Up.Add(key); }
		}

		public static void SetButton(string buttonName, bool down)
		{
			if (down) s_Buttons.Add(buttonName);
			else s_Buttons.Remove(buttonName);
		}

		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

		// a finger put down, moved or lifted: it takes the place of the touch with its fingerId
		public static void SetTouch(Touch touch)
		{
			int i = s_Touches.FindIndex(t => t.fingerId == touch.fingerId);
			if (i < 0) s_Touches.Add(touch);
			else s_Touches[i] = touch;
		}

		// a fresh start: no key, button, axis or finger is held
		public static void Reset()
		{
			s_Held.Clear(); s_Up.Clear(); s_Buttons.Clear(); s_Axes.Clear(); s_Touches.Clear();
			acceleration = Vector3.zero;
		}

		// end of frame: key-ups are over, lifted fingers are gone, the others rest in place
		public static void NextFrame()
		{
			s_Up.Clear();
			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					s_Touches.RemoveAt(i);
					continue;
				}
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				s_Touches[i] = t;
			}
		}
	}
}
