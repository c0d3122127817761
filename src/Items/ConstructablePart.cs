using System;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.Items
{
	/// <summary>
	/// An item, or coins, that a construction takes, and how much the player has toward it.
	/// </summary>
	public class ConstructablePart
	{
		public const int kCurrencyCategory = 9;

		public ConstructablePart(int partId, int quantityNeeded)
		{
			PartId = partId;
			QuantityNeeded = quantityNeeded;
		}

		public int PartId { get; private set; }

		public int QuantityNeeded { get; private set; }

		private AppItemMessage Item
		{
			get { return AppItemList.Instance.LoadById(PartId); }
		}

		/// <summary>
		/// Coins: paid from the player's cash, not taken from storage.
		/// </summary>
		public bool IsCurrency
		{
			get { return Item.CellBoardItem.category == kCurrencyCategory; }
		}

		public bool IsUnlocked
		{
			get { return Item.IsUnlocked; }
		}

		public int MinLevel
		{
			get { return Item.MinLevel; }
		}

		public int QuantityOwned
		{
			get { return IsCurrency ? UserInfo.Instance.Cash : BoardStorageManager.Instance.GetNumberInStorage(PartId); }
		}

		public int QuantityTowardProgress
		{
			get { return Math.Min(QuantityOwned, QuantityNeeded); }
		}

		public bool HasEnoughQuantity
		{
			get { return QuantityOwned >= QuantityNeeded; }
		}
	}
}
