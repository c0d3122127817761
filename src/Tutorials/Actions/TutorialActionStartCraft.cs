using Belsavel.Game;

namespace Belsavel.Tutorials.Actions
{
	/// <summary>
	/// Starts the craft on the action's cell, as the player would; a craft that the cell cannot
	/// start is not started.
	/// </summary>
	public class TutorialActionStartCraft : TutorialAction
	{
		private int _craftId;
		private TutorialActionCellInfo _cellInfo;

		public override void OnActionStarted()
		{
			var cell = _cellInfo.GetCell();
			var craftCell = cell == null ? null : cell.GetComponent<CraftCellBehaviour>();
			if (craftCell != null)
			{
				craftCell.StartCraft(_craftId);
			}
		}

		public override void OnActionEnded()
		{
		}

		public override void LoadFromMessage(TutorialActionMessage message)
		{
			_craftId = message.craftInfo == null ? 0 : message.craftInfo.craftId;
			_cellInfo = new TutorialActionCellInfo(message);

			base.LoadFromMessage(message);
		}
	}
}
