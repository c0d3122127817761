using System;
using Belsavel.CellBoard;
using Belsavel.Core.ChangeEvents;
using Belsavel.Crafting;
using Belsavel.Crafting.ChangeEvents;
using Belsavel.Events;
using Belsavel.Rewards;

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

		/// <summary>
		/// The craft's product goes to storage, refused when it has no room, with its experience
		/// shown as a reward to pick up; then the cell is free again.
		/// </summary>
		public virtual bool HarvestCraft()
		{
			if (!CanHarvestCraft())
			{
				return false;
			}
			var craft = AppCraftList.Instance.LoadById(CraftId);
			var productItemId = craft.ProductItemId;
			if (!BoardStorageManager.Instance.StoreBoardItem(productItemId, craft.Yield, true))
			{
				_errorCode = HarvestCookingCraftModel.CANNOT_HARVEST_CRAFT_INGREDIENT_NO_STORAGE;
				return false;
			}
			ChangeEventController.Instance.AddChangeEvent(new HarvestCraftChangeEventMessage(CellId, CraftId));
			var reward = new RewardDescriptor { ItemId = productItemId, ItemQuantity = craft.Yield, ApplyItemReward = false, Experience = craft.BaseCraft.product.xp };
			InteractiveRewardManager.Instance.Show(reward, CellRegistry.Instance.GetCellById(CellId).transform.position, RewardApplyType.ON_COLLECT, null);
			CellHarvested(CellId, CraftId, productItemId);
			EventManager.BroadcastEvent(new HarvestCraftEvent(CraftId));
			EventManager.BroadcastEvent(new GainItemEvent(productItemId, craft.Yield));
			_cellMessage.BaseCell.craftId = 0;
			_cellMessage.BaseCell.startTime = 0;
			return true;
		}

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
