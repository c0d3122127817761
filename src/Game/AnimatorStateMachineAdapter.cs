/*
 * Each frame, Update compares the hash of the layer-0 state with the one seen the frame before. On
 * a change it runs the exit callbacks whose state name hashes to the state just left. Triggers and
 * bools go straight to the Animator that Awake finds, so those calls need Awake to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Game
{
	[Flags]
	public enum AnimatorStateEventBitmask
	{
		StateExit = 1
	}

	/// <summary>
	/// Calls back when the animator on this object leaves a state, and sets its triggers.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class AnimatorStateMachineAdapter : MonoBehaviour
	{
		private readonly List<KeyValuePair<string, Action>> _exitCallbacks = new List<KeyValuePair<string, Action>>();
		private Animator _animator;
		/// <summary>
		/// The layer-0 state hash seen last frame. It starts at 0, so the first Update treats the
		/// current state as new.
		/// </summary>
		private int _stateHash;

		private void Awake()
		{
			_animator = GetComponent<Animator>();
		}

		public void AddAnimatorStateCallback(string stateName, AnimatorStateEventBitmask events, Action callback)
		{
			if ((events & AnimatorStateEventBitmask.StateExit) != 0)
			{
				_exitCallbacks.Add(new KeyValuePair<string, Action>(stateName, callback));
			}
		}

		public void RemoveAnimatorStateCallback(string stateName, AnimatorStateEventBitmask events, Action callback)
		{
			if ((events & AnimatorStateEventBitmask.StateExit) != 0)
			{
				// Removes the first entry whose name and delegate are both equal, so a pair added
				// twice must be removed twice.
				_exitCallbacks.Remove(new KeyValuePair<string, Action>(stateName, callback));
			}
		}

		public void SetTrigger(string name)
		{
			_animator.SetTrigger(name);
		}

		public void SetBool(string name, bool value)
		{
			_animator.SetBool(name, value);
		}

		public bool IsInState(string stateName, int layerIndex)
		{
			return _animator.GetCurrentAnimatorStateInfo(layerIndex).IsName(stateName);
		}

		private void Update()
		{
			var stateHash = _animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
			if (stateHash == _stateHash)
			{
				return;
			}
			var exitedHash = _stateHash;
			_stateHash = stateHash;
			// Only layer 0 is watched, and states passed through between two frames are missed.
			// FindAll returns a new list, so a callback may add or remove callbacks during this
			// loop.
			foreach (var callback in _exitCallbacks.FindAll(entry => Animator.StringToHash(entry.Key) == exitedHash))
			{
				callback.Value();
			}
		}
	}
}
