// Stand-in for UnityEngine.Events: the persistent events that buttons and toggles raise, bound by name in prefabs.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			_listeners.Add(call);
		}

		public void Invoke() {
			foreach (var listener in _listeners.ToArray()) {
				listener();
			}
		}
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) {
			_listeners.Add(call);
		}

		public void Invoke(T0 arg0) {
			foreach (var listener in _listeners.ToArray()) {
				listener(arg0);
			}
		}
	}
}
