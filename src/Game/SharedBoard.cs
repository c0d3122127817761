using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// The user's board data, from the game context's "Board" key.
	/// </summary>
	public class SharedBoard : GameContextModel<BoardMessage, SharedBoard>
	{
		public SharedBoard()
		{
			propertyName = "Board";
		}

		public ICellMessage[] GetCellsWithItemId(int itemId)
		{
			return Data == null ? new ICellMessage[0] : Data.cells.Where(cell => cell.BaseCell.itemId == itemId).ToArray<ICellMessage>();
		}
	}
}
