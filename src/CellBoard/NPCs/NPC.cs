using System;
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// A character that walks the board: the baker and the customers.
	/// </summary>
	public class NPC : MonoBehaviour
	{
		public static event Action<NPC> GameObjectDestroyedEvent = delegate {};
	}
}
