using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A state behaviour of a crafting cell's animator; the cell hands itself to each when it wakes.
	/// </summary>
	public class CraftStateMachineBehaviour : StateMachineBehaviour
	{
		public CraftCellBehaviour CraftCellBehaviour { get; set; }

		public Cell Cell
		{
			get { return CraftCellBehaviour.Cell; }
		}

		/// <summary>
		/// Where markers and effects stand over the cell.
		/// </summary>
		public Transform CellCenter
		{
			get { return Cell.pivot; }
		}
	}
}
