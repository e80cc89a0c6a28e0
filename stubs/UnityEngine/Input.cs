// Stand-in for UnityEngine's Input (not the real engine): state that the host sets through the stand-in-only
// setters below. GetKey/GetButton/GetMouseButton read the held state as set. A change of state made between
// two frames becomes a Down or Up that is seen for one frame: from the next BeginFrame to its EndFrame
// (EngineLoop.Step calls both). A press and release between two frames gives both a Down and an Up.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		sealed class Track<T>
		{
			readonly HashSet<T> held = new HashSet<T>();
			readonly HashSet<T> pendingDown = new HashSet<T>();
			readonly HashSet<T> pendingUp = new HashSet<T>();
			readonly HashSet<T> down = new HashSet<T>();
			readonly HashSet<T> up = new HashSet<T>();

			public void Set(T key, bool pressed) {
				if (pressed) {
					if (held.Add(key)) pendingDown.Add(key);
				} else {
					if (held.Remove(key)) pendingUp.Add(key);
				}
			}

			public bool Held(T key) { return held.Contains(key); }
			public bool Down(T key) { return down.Contains(key); }
			public bool Up(T key) { return up.Contains(key); }

			public void Begin() {
				down.Clear();
				up.Clear();
				down.UnionWith(pendingDown);
				up.UnionWith(pendingUp);
				pendingDown.Clear();
				pendingUp.Clear();
			}

			public void End() {
				down.Clear();
				up.Clear();
			}

			public void Clear() {
				held.Clear();
				pendingDown.Clear();
				pendingUp.Clear();
				down.Clear();
				up.Clear();
			}
		}

		static readonly Track<KeyCode> keys = new Track<KeyCode>();
		static readonly Track<string> buttons = new Track<string>();
		static readonly Track<int> mouse = new Track<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mousePos;
		static string[] joystickNames = new string[0];

		public static Vector3 mousePosition { get { return mousePos; } }

		public static bool GetKey(KeyCode key) { return keys.Held(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Up(key); }

		/// <summary>An axis the host has not set reads 0.</summary>
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName ?? "", out v) ? v : 0f;
		}

		public static bool GetButton(string buttonName) { return buttons.Held(buttonName ?? ""); }
		public static bool GetButtonDown(string buttonName) { return buttons.Down(buttonName ?? ""); }

		public static bool GetMouseButton(int button) { return mouse.Held(button); }
		public static bool GetMouseButtonDown(int button) { return mouse.Down(button); }
		public static bool GetMouseButtonUp(int button) { return mouse.Up(button); }

		/// <summary>A copy of the names that the host set (empty by default).</summary>
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		// ---- Stand-in-only: the host sets the state ----

		public static void SetKey(KeyCode key, bool pressed) { keys.Set(key, pressed); }
		public static void SetButton(string buttonName, bool pressed) { buttons.Set(buttonName ?? "", pressed); }
		public static void SetAxis(string axisName, float value) { axes[axisName ?? ""] = value; }
		public static void SetMousePosition(Vector3 position) { mousePos = position; }
		public static void SetMouseButton(int button, bool pressed) { mouse.Set(button, pressed); }
		public static void SetJoystickNames(params string[] names) { joystickNames = names == null ? new string[0] : (string[])names.Clone(); }

		/// <summary>Start of a frame: the changes since the last frame become this frame's Down and Up.</summary>
		internal static void BeginFrame() {
			keys.Begin();
			buttons.Begin();
			mouse.Begin();
		}

		/// <summary>End of a frame: Down and Up are over.</summary>
		internal static void EndFrame() {
			keys.End();
			buttons.End();
			mouse.End();
		}

		/// <summary>Nothing held, axes 0, mouse at (0,0,0), no joysticks.</summary>
		internal static void ResetState() {
			keys.Clear();
			buttons.Clear();
			mouse.Clear();
			axes.Clear();
			mousePos = new Vector3(0f, 0f, 0f);
			joystickNames = new string[0];
		}
	}
}
