using System;
using System.Collections.Generic;

namespace Belsavel.Core
{
	/// <summary>
	/// What the HUD shows, as a stack of requests: the newest request wins, and with none the HUD
	/// is idle. Each Push is undone by a Remove of the same state.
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

		public event Action OnStackChanged = delegate {};

		private readonly List<State> _states = new List<State>();

		public State CurrentState
		{
			get { return _states.Count == 0 ? State.Idle : _states[_states.Count - 1]; }
		}

		public void Push(State state)
		{
			_states.Add(state);
			OnStackChanged();
		}

		public void Remove(State state)
		{
			int index = _states.LastIndexOf(state);
			if (index >= 0)
			{
				_states.RemoveAt(index);
				OnStackChanged();
			}
		}
	}
}
