// The console player: the host that stands in for the Unity player and its screen. It loads the start scene, runs frames and reads commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Belsavel.Core.Initialization;
using Belsavel.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player {

	public static class Program {
		public static int Main(string[] args) {
			using (var input = args.Length > 0 ? File.OpenText(args[0]) : Console.In) {
				return Run(input, Console.Out);
			}
		}

		/// <summary>
		/// Starts the server stand-in at the address of the game's settings, then plays.
		/// </summary>
		public static int Run(TextReader input, TextWriter output) {
			using (new GameServer.Server(AppConfig.Instance.serverUrl, Path.Combine(Resources.Root, "Content"), output, () => Time.realtimeSinceStartup)) {
				return Play(input, output);
			}
		}

		/// <summary>
		/// Commands: tap PATH, hold PATH, type PATH TEXT, back, wait SECONDS, frames N, show [PATH], pause, resume, quit. The
		/// end of the input quits too.
		/// </summary>
		static int Play(TextReader input, TextWriter output) {
			Debug.Output = output;
			LoadStartScene();
			PlayerLoop.RunFrame();
			string line;
			Application.QuitRequested = false;
			while (!Application.QuitRequested && (line = input.ReadLine()) != null) {
				var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) {
					continue;
				}
				string argument = words.Length > 1 ? words[1].Trim() : "";
				switch (words[0]) {
					case "frames":
						RunFrames(output, argument, 1f);
						break;
					case "wait":
						RunFrames(output, argument, Time.kFrameStep);
						break;
					case "show":
						Show(output, argument);
						break;
					case "tap":
						Tap(output, argument);
						break;
					case "hold":
						Hold(output, argument);
						break;
					case "type":
						Type(output, argument);
						break;
					case "back":
						Input.PressKey(KeyCode.Escape);
						PlayerLoop.RunFrame();
						break;
					case "pause":
						PlayerLoop.Pause();
						break;
					case "resume":
						PlayerLoop.Resume();
						break;
					case "quit":
						return 0;
					default:
						output.WriteLine("unknown command: " + words[0]);
						break;
				}
			}
			return 0;
		}

		/// <summary>
		/// The start scene: one object holding the game's start component.
		/// </summary>
		static void LoadStartScene() {
			new GameObject("Game").AddComponent<GameStart>();
		}

		static void RunFrames(TextWriter output, string argument, float unit) {
			if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float amount) || amount < 0f) {
				output.WriteLine("not a number: " + argument);
				return;
			}
			for (int frames = (int)Math.Ceiling(amount / unit - 1e-4); frames > 0; frames--) {
				PlayerLoop.RunFrame();
			}
		}

		static void Tap(TextWriter output, string path) {
			var target = Find(output, path);
			if (target == null) {
				return;
			}
			if (!Pointer.Tap(target)) {
				output.WriteLine("nothing takes a tap on " + path);
			}
			PlayerLoop.RunFrame();
		}

		/// <summary>
		/// Types the text into the input field (the last word of the argument is the text).
		/// </summary>
		static void Type(TextWriter output, string argument) {
			int split = argument.LastIndexOf(' ');
			var target = split < 0 ? null : Find(output, argument.Substring(0, split));
			var field = target == null ? null : target.GetComponent<UnityEngine.UI.InputField>();
			if (field == null) {
				output.WriteLine("no input field " + argument);
				return;
			}
			field.text = argument.Substring(split + 1);
			PlayerLoop.RunFrame();
		}

		/// <summary>
		/// Presses the object, keeps the press for a second of frames, then lets go.
		/// </summary>
		static void Hold(TextWriter output, string path) {
			var target = Find(output, path);
			if (target == null) {
				return;
			}
			Pointer.Down(target);
			// A second and a half of frames, paced in real time: some holds are timed by the clock on the wall.
			for (float held = 0f; held < 1.5f; held += Time.kFrameStep) {
				PlayerLoop.RunFrame();
				System.Threading.Thread.Sleep((int)(Time.kFrameStep * 1000));
			}
			Pointer.Up(target);
			PlayerLoop.RunFrame();
		}

		/// <summary>
		/// Prints the active hierarchy under the path, or every open view (what stands under each
		/// active canvas), one object a line, indented by depth, with its texts, toggles and sprites.
		/// </summary>
		static void Show(TextWriter output, string path) {
			if (path.Length == 0) {
				foreach (var canvas in PlayerLoop.ActiveComponents<Canvas>()) {
					foreach (Transform view in canvas.transform) {
						if (view.gameObject.activeSelf) {
							Print(output, view.gameObject, 0);
						}
					}
				}
				return;
			}
			var target = Find(output, path);
			if (target != null) {
				Print(output, target, 0);
			}
		}

		static void Print(TextWriter output, GameObject gameObject, int depth) {
			output.WriteLine(new string(' ', depth * 2) + gameObject.name + string.Concat(gameObject._components.Select(Describe)));
			foreach (var child in gameObject.transform._children.Where(child => child.gameObject.activeSelf)) {
				Print(output, child.gameObject, depth + 1);
			}
		}

		/// <summary>
		/// What a component shows: its text, a toggle's state, an image's sprite, an animator's state.
		/// </summary>
		static string Describe(Component component) {
			switch (component) {
				case Toggle toggle:
					return toggle.isOn ? " [on]" : " [off]";
				case Image image:
					return image.sprite == null ? "" : " <" + image.sprite.name + ">";
				case Animator animator:
					return animator.CurrentStateName == null ? "" : " {" + animator.CurrentStateName + "}";
				default:
					var text = component.GetType().GetProperty("text")?.GetValue(component) as string;
					return text == null ? "" : " \"" + text + "\"";
			}
		}

		/// <summary>
		/// A path names an active object by the names from its root down, joined by '/', or by the
		/// last of those names, as long as one object alone fits.
		/// </summary>
		static GameObject Find(TextWriter output, string path) {
			var matches = new List<GameObject>();
			foreach (var root in PlayerLoop.Roots) {
				Collect(root, root.name, path, matches);
			}
			if (matches.Count != 1) {
				output.WriteLine(matches.Count == 0 ? "no active object " + path : path + " names " + matches.Count + " objects");
				return null;
			}
			return matches[0];
		}

		static void Collect(GameObject gameObject, string objectPath, string path, List<GameObject> matches) {
			if (!gameObject.activeInHierarchy) {
				return;
			}
			if (objectPath == path || objectPath.EndsWith("/" + path)) {
				matches.Add(gameObject);
			}
			foreach (var child in gameObject.transform._children) {
				Collect(child.gameObject, objectPath + "/" + child.gameObject.name, path, matches);
			}
		}
	}
}
