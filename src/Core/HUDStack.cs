using System;
using System.Collections.Generic;

namespace Belsavel.Core
{
	/// <summary>
	/// What the HUD shows, as a stack of requests: the newest request wins, and with none the HUD
	/// is idle. Each Push is undone by a Remove of the same state. While paused, as during a
	/// tutorial that hides the HUD, changes are kept but not told.
	/// </summary>
	public class HUDStack : Singleton<HUDStack>
	{
		public enum State
		{
			Idle,
			Hidden,
			Currency,
			Neighbor
		}

		public event Action<ListenerStackActionType, int> OnStackChanged = delegate {};

		private static bool _paused;
		private readonly List<State> _states = new List<State>();

		public State CurrentState
		{
			get { return _states.Count == 0 ? State.Idle : _states[_states.Count - 1]; }
		}

		public static void Pause()
		{
			_paused = true;
		}

		public static void Unpause()
		{
			_paused = false;
		}

		/// <summary>
		/// Starts the stack over with the states given, the last on top.
		/// </summary>
		public void Initialize(State[] states)
		{
			_states.Clear();
			_states.AddRange(states);
		}

		public void Reset()
		{
			_states.Clear();
		}

		public void Push(State state)
		{
			_states.Add(state);
			Tell(ListenerStackActionType.Push, _states.Count - 1);
		}

		public void Remove(State state)
		{
			int index = _states.LastIndexOf(state);
			if (index >= 0)
			{
				_states.RemoveAt(index);
				Tell(ListenerStackActionType.Remove, index);
			}
		}

		private void Tell(ListenerStackActionType action, int index)
		{
			if (!_paused)
			{
				OnStackChanged(action, index);
			}
		}
	}
}
