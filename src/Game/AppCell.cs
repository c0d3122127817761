using Belsavel.CellBoard;

namespace Belsavel.Game
{
	/// <summary>
	/// A board cell of this game, whose cell info is the game's own.
	/// </summary>
	public class AppCell : Cell
	{
		public AppCellInfoMessage AppCellInfo
		{
			get { return (AppCellInfoMessage)CellInfo; }
		}
	}
}
