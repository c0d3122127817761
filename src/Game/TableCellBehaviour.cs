using System.Linq;
using Belsavel.CellBoard;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// A table, where customers eat once a chair stands beside it.
	/// </summary>
	[RequireComponent(typeof(Cell))]
	public class TableCellBehaviour : MonoBehaviour
	{
		private const int kChairCategory = 41;

		public bool HasChair
		{
			get
			{
				return Cell.GetCellsWithCategory(kChairCategory, CategoryType.AllTypes).Any(IsBeside);
			}
		}

		/// <summary>
		/// Whether the cell stands next to the table, side by side.
		/// </summary>
		public bool IsBeside(Cell cell)
		{
			return GetComponent<Cell>().Footprint.Any(slotA => cell.Footprint.Any(slotB => System.Math.Abs(slotA.x - slotB.x) + System.Math.Abs(slotA.y - slotB.y) == 1));
		}
	}
}
