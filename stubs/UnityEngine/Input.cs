// Stand-in for UnityEngine.Input and Application: keys that the player presses for one frame, and the app's calls out to the device.
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		A,
		Escape
	}

	public static class Input {
		static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> _keysPressed = new HashSet<KeyCode>();

		/// <summary>
		/// True during the one frame after the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) {
			return _keysDown.Contains(key);
		}

		internal static void PressKey(KeyCode key) {
			_keysPressed.Add(key);
		}

		internal static void NextFrame() {
			_keysDown.Clear();
			_keysDown.UnionWith(_keysPressed);
			_keysPressed.Clear();
		}
	}

	public static class Application {
		/// <summary>
		/// Nothing browses here: the URL is written to the log.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// The game asks to end; the host is told.
		/// </summary>
		public static void Quit() {
			Debug.Log("Application.Quit");
			QuitRequested = true;
		}

		internal static bool QuitRequested { get; set; }
	}
}
