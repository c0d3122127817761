/*
 * Keeps one multicast Action for each message type in a static dictionary, and Broadcast calls
 * every listener added for that type in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace Belsavel
{
	/// <summary>
	/// Messages that any part of the game may send and hear, by their type.
	/// </summary>
	public static class Messenger
	{
		public enum MessageType
		{
			CellReenterEditMode
		}

		private static readonly Dictionary<MessageType, Action> _listeners = new Dictionary<MessageType, Action>();

		public static void AddListener(MessageType messageType, Action listener)
		{
			// Adding to null starts a new delegate, and adding the same listener twice makes it
			// run twice.
			_listeners[messageType] = (_listeners.TryGetValue(messageType, out var listeners) ? listeners : null) + listener;
		}

		public static void RemoveListener(MessageType messageType, Action listener)
		{
			if (_listeners.TryGetValue(messageType, out var listeners))
			{
				_listeners[messageType] = listeners - listener;
			}
		}

		public static void Broadcast(MessageType messageType)
		{
			// Removing the last listener leaves a null entry, so the null check is needed.
			if (_listeners.TryGetValue(messageType, out var listeners) && listeners != null)
			{
				listeners();
			}
		}
	}
}
