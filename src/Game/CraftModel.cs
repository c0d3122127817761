using System;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Currency;

namespace Belsavel.Game
{
	/// <summary>
	/// The craft that a cell runs, kept in the cell's message: whether one may start, the parts it
	/// takes from storage, its time, and finishing it at once for gems.
	/// </summary>
	public abstract class CraftModel : ICraftModel
	{
		protected readonly ICellMessage _cellMessage;

		protected CraftModel(ulong cellId)
		{
			_cellMessage = CellRegistry.Instance.GetCellById(cellId).CellInfo;
		}

		public ulong CellId
		{
			get { return _cellMessage.BaseCell.cellId; }
		}

		/// <summary>
		/// The craft that the cell runs, or null when it is idle.
		/// </summary>
		public AppCraftMessage CraftMessage
		{
			get { return AppCraftList.Instance.LoadById(_cellMessage.BaseCell.craftId); }
		}

		public virtual int CraftMaturity
		{
			get { return CraftMessage == null ? 0 : CraftMessage.Maturity; }
		}

		/// <summary>
		/// A craft finished at once counts as fully elapsed.
		/// </summary>
		public int CraftTimeElapsed
		{
			get
			{
				if (CraftMessage == null)
					return 0;
				if (_cellMessage.BaseCell.IsFertilized)
					return CraftMaturity;
				return (int)Math.Min(CraftMaturity, Math.Max(0, TimeUtils.Now - _cellMessage.BaseCell.startTime));
			}
		}

		public int CraftTimeRemaining
		{
			get { return CraftMessage == null ? 0 : CraftMaturity - CraftTimeElapsed; }
		}

		public virtual int FertilizeCost
		{
			get { return CraftMessage == null ? 0 : CraftMessage.BaseCraft.fertilizeCost; }
		}

		public virtual bool StartCraft(int craftId)
		{
			if (!CanStartCraft(craftId))
				return false;

			ConsumePartsForCraft(craftId);
			SendChangeEventForCraft(craftId, CellId);
			_cellMessage.BaseCell.craftId = craftId;
			_cellMessage.BaseCell.startTime = TimeUtils.Now;
			_cellMessage.BaseCell.IsFertilized = false;
			TrackQuestForCraft(craftId, CellId);
			return true;
		}

		/// <summary>
		/// Finishes the running craft at once for its gem cost.
		/// </summary>
		public virtual bool Fertilize()
		{
			if (!CanCellBeFertilized())
				return false;

			var cost = FertilizeCost;
			if (!CurrencyManager.Instance.CheckIfUserCanAfford(cost, CurrencyManager.CurrencyType.FAVORPOINTS))
				return false;

			SendFertilizeChangeEvent();
			CurrencyManager.Instance.SpendCurrency(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
			_cellMessage.BaseCell.IsFertilized = true;
			return true;
		}

		protected virtual bool CanStartCraft(int craftId)
		{
			return AppCraftList.Instance.ContainsKey(craftId) && IsCraftUnlocked(craftId) && CanCellStartCraft(craftId) && HasAllPartsForCraft(craftId);
		}

		/// <summary>
		/// A cell runs one craft at a time.
		/// </summary>
		protected virtual bool CanCellStartCraft(int craftId)
		{
			return _cellMessage.BaseCell.IsReady() && _cellMessage.BaseCell.craftId == 0;
		}

		protected virtual bool IsCraftUnlocked(int craftId)
		{
			return AppCraftList.Instance[craftId].IsUnlocked();
		}

		protected virtual bool HasAllPartsForCraft(int craftId)
		{
			return AppCraftList.Instance[craftId].BaseCraft.parts.All(part => BoardStorageManager.Instance.GetNumberInStorage(part.itemId) >= part.quantity);
		}

		protected virtual void ConsumePartsForCraft(int craftId)
		{
			foreach (var part in AppCraftList.Instance[craftId].BaseCraft.parts)
			{
				BoardStorageManager.Instance.UnstoreItem(part.itemId, part.quantity);
			}
		}

		protected virtual bool CanCellBeFertilized()
		{
			return CraftMessage != null && !_cellMessage.BaseCell.IsFertilized && CraftTimeRemaining > 0;
		}

		protected abstract void SendChangeEventForCraft(int craftId, ulong cellId);

		protected abstract void SendFertilizeChangeEvent();

		protected abstract void TrackQuestForCraft(int craftId, ulong cellId);
	}
}
