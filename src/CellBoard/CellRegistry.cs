/*
 * Keeps one shared map of board cells by id, where adding a cell replaces any cell already under
 * its id.
 */
using System.Collections.Generic;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// The cells on the board, by cell id.
	/// </summary>
	public class CellRegistry
	{
		public static readonly CellRegistry Instance = new CellRegistry();

		private readonly Dictionary<ulong, Cell> _cells = new Dictionary<ulong, Cell>();

		public IEnumerable<Cell> Cells
		{
			get { return _cells.Values; }
		}

		public Cell GetCellById(ulong cellId)
		{
			Cell cell;
			return _cells.TryGetValue(cellId, out cell) ? cell : null;
		}

		public void Add(Cell cell)
		{
			_cells[cell.CellId] = cell;
		}

		public void Remove(Cell cell)
		{
			// An older cell whose id now maps to a replacement leaves that replacement listed.
			if (GetCellById(cell.CellId) == cell)
			{
				_cells.Remove(cell.CellId);
			}
		}
	}
}
