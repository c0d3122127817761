using System;
using System.Collections.Generic;

namespace Belsavel.GameModes
{
	/// <summary>
	/// Switches the game mode. A mode entered over another goes back to it when it is disabled; the
	/// board's play mode is where every way back ends.
	/// </summary>
	public class GameModeManager : Singleton<GameModeManager>
	{
		private readonly Stack<Type> _previousModes = new Stack<Type>();

		public GameMode CurrentGameMode { get; private set; }

		public void EnableGameMode<TMode>() where TMode : GameMode, new()
		{
			EnableGameMode<TMode>(new IGameModeListener<TMode>[0]);
		}

		/// <summary>
		/// Enters the mode for the listeners; the mode already active with none given is reentered.
		/// </summary>
		public void EnableGameMode<TMode>(IGameModeListener<TMode>[] listeners) where TMode : GameMode, new()
		{
			if (CurrentGameMode is TMode && listeners.Length == 0)
			{
				CurrentGameMode.Reenter();
				return;
			}
			if (CurrentGameMode != null)
			{
				CurrentGameMode.Leave();
				_previousModes.Push(CurrentGameMode.GetType());
			}
			if (typeof(TMode) == typeof(LocalBoardMode))
			{
				_previousModes.Clear();
			}
			CurrentGameMode = new TMode();
			CurrentGameMode.Enter(listeners);
		}

		public void DisableCurrentGameMode()
		{
			if (CurrentGameMode != null)
			{
				CurrentGameMode.Leave();
			}
			CurrentGameMode = (GameMode)Activator.CreateInstance(_previousModes.Count > 0 ? _previousModes.Pop() : typeof(LocalBoardMode));
			CurrentGameMode.Enter(new IGameModeListener[0]);
		}

		/// <summary>
		/// The mode that disabling the current one goes back to.
		/// </summary>
		public void SetPreviousGameMode<TMode>() where TMode : GameMode
		{
			if (_previousModes.Count > 0)
			{
				_previousModes.Pop();
			}
			_previousModes.Push(typeof(TMode));
		}
	}
}
