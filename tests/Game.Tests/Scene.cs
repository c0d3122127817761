using System;
using System.IO;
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
	/// stand-in and the game's start, as the player does.
	/// </summary>
	public abstract class Scene : IDisposable
	{
		protected GameServer.Server Server { get; private set; }

		protected Scene()
		{
			PlayerLoop.Reset();
		}

		protected void StartGame()
		{
			Server = new GameServer.Server(AppConfig.Instance.serverUrl, Path.Combine(Resources.Root, "Content"), TextWriter.Null);
			new GameObject("Game").AddComponent<GameStart>();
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

		protected static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}
	}
}
