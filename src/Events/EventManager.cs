/*
 * Keeps a static map from an event identifier to its listeners. Any instance of an event kind can
 * be used to attach or to broadcast, because only its identifier string is used as the key. A
 * broadcast calls the listeners in the order they were attached.
 */
using System.Collections.Generic;

namespace Belsavel.Events
{
	/// <summary>
	/// Hands each event the game broadcasts to the listeners attached to its kind, an event of
	/// the same identifier.
	/// </summary>
	public static class EventManager
	{
		private static readonly Dictionary<string, List<IEventListener>> _listeners = new Dictionary<string, List<IEventListener>>();

		public static void AttachListenerToEvent(IEvent eventType, IEventListener listener)
		{
			List<IEventListener> listeners;
			if (!_listeners.TryGetValue(eventType.GetEventIdentifier(), out listeners))
			{
				listeners = _listeners[eventType.GetEventIdentifier()] = new List<IEventListener>();
			}
			// A listener attached twice is kept only once, so it gets each broadcast one time.
			if (!listeners.Contains(listener))
			{
				listeners.Add(listener);
			}
		}

		public static void DetachListenerForEvent(IEvent eventType, IEventListener listener)
		{
			List<IEventListener> listeners;
			if (_listeners.TryGetValue(eventType.GetEventIdentifier(), out listeners))
			{
				listeners.Remove(listener);
			}
		}

		public static void BroadcastEvent(IEvent eventReceived)
		{
			List<IEventListener> listeners;
			if (_listeners.TryGetValue(eventReceived.GetEventIdentifier(), out listeners))
			{
				// Loops over a copy, so a listener may attach or detach during a broadcast. Such a
				// change takes effect from the next broadcast.
				foreach (var listener in listeners.ToArray())
				{
					listener.OnEventReceived(eventReceived);
				}
			}
		}
	}
}
