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
				var table = GetComponent<Cell>();
				return Cell.GetCellsWithCategory(kChairCategory, CategoryType.AllTypes).Any(chair => IsBeside(table, chair));
			}
		}

		private static bool IsBeside(Cell a, Cell b)
		{
			return a.Footprint.Any(slotA => b.Footprint.Any(slotB => System.Math.Abs(slotA.x - slotB.x) + System.Math.Abs(slotA.y - slotB.y) == 1));
		}
	}
}
