using System;
using System.IO;
using System.Linq;
using Belsavel.Core.Initialization;
using Belsavel.Game;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts on an empty scene with the clock at zero; StartGame starts the server
	/// stand-in and the game's start, as the player does, and runs the frame that logs in.
	/// </summary>
	public abstract class Scene : IDisposable
	{
		protected GameServer.Server Server { get; private set; }

		/// <summary>
		/// What the game logged, and the URLs it opened.
		/// </summary>
		protected StringWriter Log { get; } = new StringWriter();

		protected Scene()
		{
			PlayerLoop.Reset();
			Debug.Output = Log;
			// The game's statics outlive a scene, as they would a scene load: a processing dialog, a
			// ticket refill or hidden markers of an earlier test must not hold this one back.
			SetStatic(typeof(Belsavel.UI.ProcessingViewController), "_instance", null);
			SetStatic(typeof(Belsavel.UI.FBLoginProcessingViewController), "_instance", null);
			PlayerPrefs.DeleteAll();
			SetStatic(typeof(Soomla.Profile.SoomlaProfile), "_loggedIn", false);
			Soomla.Profile.SoomlaProfile.SentRequests.Clear();
			foreach (var profileEvent in typeof(Soomla.Profile.ProfileEvents).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			{
				profileEvent.SetValue(null, null);
			}
			SetStatic(typeof(CTABehaviour), "_ctasEnabled", true);
			SetStatic(typeof(Belsavel.Actions.GameActionZoomToPosition), "_zoomedOutPosition", null);
			SetStatic(typeof(Belsavel.Game.OrderBoard.OrderBoardManager).GetNestedType("OrderBoardApiRequestObserver", System.Reflection.BindingFlags.NonPublic), "_lastRequest", 0L);
			SetStatic(typeof(Belsavel.CameraTools.CameraController), "_layerMask", (LayerMask)~0);
			// What a tutorial that an earlier test left running holds back.
			SetStatic(typeof(NPCSpawnPoint), "_spawningStopped", false);
			FastSimulationManager.disabled = false;
			HUDViewController.Unhide();
			// The game modes' listeners, the messages' listeners and what was seen in the shop.
			foreach (var mode in typeof(Belsavel.GameModes.GameMode).Assembly.GetTypes().Where(type => type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(Belsavel.GameModes.GameMode<>)))
			{
				((System.Collections.IList)GetStatic(mode.BaseType, "_sharedListeners")).Clear();
			}
			((System.Collections.IDictionary)GetStatic(typeof(Belsavel.Messenger), "_listeners")).Clear();
			GetStatic(typeof(Belsavel.UI.SeenFlagManager), "_seen").GetType().GetMethod("Clear").Invoke(GetStatic(typeof(Belsavel.UI.SeenFlagManager), "_seen"), null);
		}

		private static object GetStatic(Type type, string name)
		{
			return type.GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
		}

		private static void SetStatic(Type type, string name, object value)
		{
			type.GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, value);
		}

		protected void StartGame()
		{
			Server = new GameServer.Server(AppConfig.Instance.serverUrl, Path.Combine(Resources.Root, "Content"), TextWriter.Null, () => Time.realtimeSinceStartup);
			new GameObject("Game").AddComponent<GameStart>();
			// The login's answer comes at the next frame.
			RunFrames(1);
		}

		public void Dispose()
		{
			Server?.Dispose();
		}

		protected static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				PlayerLoop.RunFrame();
			}
		}

		/// <summary>
		/// The active object whose hierarchy path ends with the path.
		/// </summary>
		protected static GameObject Find(string path)
		{
			return PlayerLoop.ActiveComponents<Transform>().Select(transform => transform.gameObject).Single(gameObject => PathOf(gameObject).EndsWith("/" + path));
		}

		private static string PathOf(GameObject gameObject)
		{
			return (gameObject.transform.parent == null ? "" : PathOf(gameObject.transform.parent.gameObject)) + "/" + gameObject.name;
		}

		/// <summary>
		/// The text of the active object's label.
		/// </summary>
		protected static string Text(string path)
		{
			return Find(path).GetComponent<Belsavel.UI.FontController>().text;
		}

		protected static void Tap(string path)
		{
			UnityEngine.EventSystems.Pointer.Tap(Find(path));
			RunFrames(1);
		}

		/// <summary>
		/// Holds the object for a second and a half of frames, paced in real time.
		/// </summary>
		protected static void Hold(GameObject target)
		{
			UnityEngine.EventSystems.Pointer.Down(target);
			for (int frame = 0; frame < 45; frame++)
			{
				RunFrames(1);
				System.Threading.Thread.Sleep(34);
			}
			UnityEngine.EventSystems.Pointer.Up(target);
			RunFrames(1);
		}

		protected static bool IsOpen(string viewName)
		{
			return PlayerLoop.ActiveComponents<Transform>().Any(transform => transform.gameObject.name == viewName);
		}

		protected static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}
	}
}
