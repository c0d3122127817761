using System;
using System.Collections.Generic;
using System.Linq;

namespace Belsavel.GameModes
{
	/// <summary>
	/// A way the board is played or edited; one is active at a time. Entering tells its listeners,
	/// the objects it was entered for and those that hear every entry, that it will enter and did;
	/// while it lasts they are subscribed. Leaving tells them it will leave and did.
	/// </summary>
	public abstract class GameMode
	{
		private List<IGameModeListener> _listeners = new List<IGameModeListener>();

		public static bool IsActive(Type modeType)
		{
			var current = GameModeManager.Instance.CurrentGameMode;
			return current != null && current.GetType() == modeType;
		}

		public static bool IsActive<TMode>() where TMode : GameMode
		{
			return IsActive(typeof(TMode));
		}

		protected virtual IEnumerable<IGameModeListener> SharedListeners
		{
			get { return Enumerable.Empty<IGameModeListener>(); }
		}

		/// <summary>
		/// A listener whose object has gone hears nothing more.
		/// </summary>
		private List<IGameModeListener> LiveListeners
		{
			get { return _listeners.Where(listener => !(listener is UnityEngine.Object) || (UnityEngine.Object)listener).ToList(); }
		}

		internal void Enter(IEnumerable<IGameModeListener> listeners)
		{
			_listeners = listeners.Concat(SharedListeners).Distinct().ToList();
			LiveListeners.ForEach(listener => listener.WillEnterGameMode());
			LiveListeners.ForEach(listener => listener.IsSubscribed = true);
			LiveListeners.ForEach(listener => listener.DidEnterGameMode());
			DidEnter();
		}

		internal void Reenter()
		{
			LiveListeners.ForEach(listener => listener.WillReenterGameMode());
			LiveListeners.ForEach(listener => listener.DidReenterGameMode());
		}

		internal void Leave()
		{
			WillLeave();
			var listeners = LiveListeners;
			listeners.ForEach(listener => listener.WillLeaveGameMode());
			listeners.ForEach(listener => listener.IsSubscribed = false);
			listeners.ForEach(listener => listener.DidLeaveGameMode());
			_listeners.Clear();
		}

		protected virtual void DidEnter()
		{
		}

		protected virtual void WillLeave()
		{
		}
	}

	/// <summary>
	/// A mode that listeners may hear every entry of.
	/// </summary>
	public abstract class GameMode<TMode> : GameMode where TMode : GameMode<TMode>
	{
		private static readonly List<IGameModeListener<TMode>> _sharedListeners = new List<IGameModeListener<TMode>>();

		public static void AddListener(IGameModeListener<TMode> listener)
		{
			if (!_sharedListeners.Contains(listener))
			{
				_sharedListeners.Add(listener);
			}
		}

		public static void RemoveListener(IGameModeListener<TMode> listener)
		{
			_sharedListeners.Remove(listener);
		}

		protected override IEnumerable<IGameModeListener> SharedListeners
		{
			get { return _sharedListeners.ToList(); }
		}
	}
}
