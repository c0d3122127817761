using System;
using Belsavel.CellBoard;
using Belsavel.Crafting;

namespace Belsavel.Game
{
	/// <summary>
	/// Collects what a cell's finished craft made. A refused harvest leaves its reason in the error
	/// code.
	/// </summary>
	public abstract class HarvestCraftModel : IHarvestCraftModel
	{
		/// <summary>
		/// Raised with the cell, the craft and the product of each harvest.
		/// </summary>
		public static Action<ulong, int, int> CellHarvested = delegate { };

		public static int CANNOT_HARVEST_CRAFT_NOT_READY = -1;

		protected readonly ICellMessage _cellMessage;
		protected int _errorCode;

		protected HarvestCraftModel(ulong cellId)
		{
			_cellMessage = CellRegistry.Instance.GetCellById(cellId).CellInfo;
		}

		public ulong CellId
		{
			get { return _cellMessage.BaseCell.cellId; }
		}

		public int CraftId
		{
			get { return _cellMessage.BaseCell.craftId; }
		}

		public int ErrorCode()
		{
			return _errorCode;
		}

		public abstract bool HarvestCraft();

		/// <summary>
		/// The craft has run its time, or was finished at once.
		/// </summary>
		protected bool CanHarvestCraft()
		{
			_errorCode = 0;
			var craft = AppCraftList.Instance.LoadById(CraftId);
			var done = craft != null && (_cellMessage.BaseCell.IsFertilized || Core.TimeUtils.Now - _cellMessage.BaseCell.startTime >= craft.Maturity);
			if (!CanCellHarvestCraft() || !done)
			{
				_errorCode = CANNOT_HARVEST_CRAFT_NOT_READY;
				return false;
			}
			return true;
		}

		protected virtual bool CanCellHarvestCraft()
		{
			return _cellMessage.BaseCell.IsReady() && CraftId > 0;
		}
	}
}
