// Stand-in for Unity's input (Input, KeyCode, Screen): state that the host or a test sets between frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, RightControl, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public static class Screen
	{
		public static int width = 800;
		public static int height = 450;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static bool mouseDown, mouseUp, mouseHeld;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : (buttons.Contains(axisName) ? 1f : 0f); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		/// <summary>Sets a named axis until it is changed (host and tests).</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>Holds or releases a named button (host and tests).</summary>
		public static void SetButton(string buttonName, bool held)
		{
			if (held && !buttons.Contains(buttonName)) buttonsDown.Add(buttonName);
			if (held) buttons.Add(buttonName); else buttons.Remove(buttonName);
		}

		/// <summary>The key goes down for the next frame (host and tests).</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			buttonsDown.Clear();
			mouseDown = false;
			mouseUp = false;
		}
	}
}
