using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// A state behaviour of an NPC's animator; the NPC hands itself to each when it wakes.
	/// </summary>
	public class NPCStateMachineBehaviour : StateMachineBehaviour
	{
		public NPC NPC { get; set; }
	}
}
