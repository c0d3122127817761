using Belsavel.CellBoard;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// The board cell that an action works on.
	/// </summary>
	public class TutorialActionCellInfo
	{
		public ulong CellId { get; private set; }

		public TutorialActionCellInfo(TutorialActionMessage message)
		{
			CellId = message.cellId;
		}

		/// <summary>
		/// Null when the board has no such cell.
		/// </summary>
		public Cell GetCell()
		{
			return CellRegistry.Instance.GetCellById(CellId);
		}
	}
}
