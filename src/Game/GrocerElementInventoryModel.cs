using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Game.ChangeEvents;

namespace Belsavel.Game
{
	/// <summary>
	/// One grocer's shop: the ingredients on its shelf, in the order shown, and buying them into
	/// storage.
	/// </summary>
	public class GrocerElementInventoryModel
	{
		public GrocerElementInventoryModel(List<GrocerItem> grocerItems, ulong cellId, int itemId)
		{
			Items = grocerItems;
			CellId = cellId;
			GrocerItemId = itemId;
			ShouldShowUpgradeContainer = GrocerMessage.upgradeItemId != 0;
		}

		public List<GrocerItem> Items { get; private set; }

		public ulong CellId { get; private set; }

		public int GrocerItemId { get; private set; }

		public bool ShouldShowUpgradeContainer { get; set; }

		public AppItemMessage GrocerItemMessage
		{
			get { return AppItemList.Instance.LoadById(GrocerItemId); }
		}

		private GrocerItemMessage GrocerMessage
		{
			get { return GrocerItemMessage.GrocerItem; }
		}

		public int MaxStock
		{
			get { return GrocerMessage.maxStock; }
		}

		/// <summary>
		/// Unlocked ingredients first, then by the level that unlocks them.
		/// </summary>
		public static int ItemListCompare(GrocerItem a, GrocerItem b)
		{
			if (a.IsUnlocked != b.IsUnlocked)
			{
				return a.IsUnlocked ? -1 : 1;
			}
			return a.Item.MinLevel != b.Item.MinLevel ? a.Item.MinLevel.CompareTo(b.Item.MinLevel) : a.ItemId.CompareTo(b.ItemId);
		}

		public bool Sells(int ingredientId)
		{
			return Items.Any(item => item.ItemId == ingredientId);
		}

		/// <summary>
		/// The shop's own order, or with one ingredient put first.
		/// </summary>
		public void Reorder(int ingredientId)
		{
			Items.Sort(ItemListCompare);
			var first = Items.FindIndex(item => item.ItemId == ingredientId);
			if (first > 0)
			{
				var item = Items[first];
				Items.RemoveAt(first);
				Items.Insert(0, item);
			}
		}

		/// <summary>
		/// Refills the shelves whose timers have run out; true when every shelf is full.
		/// </summary>
		public bool Restock()
		{
			return Items.Count(item => item.Restock(MaxStock)) == 0;
		}

		/// <summary>
		/// Buys one of the ingredient into storage for its price. Refused while the ingredient is
		/// locked or off the shelf, without the coins, or with the storage full.
		/// </summary>
		public virtual bool PurchaseGrocerItem(GrocerItem grocerItem)
		{
			var item = grocerItem.Item;
			if (!grocerItem.IsUnlocked || !grocerItem.IsSelectionEnabled || grocerItem.Stock <= 0
				|| !CurrencyManager.Instance.CheckIfUserCanAfford(item.GetCurrencyCost(), item.GetCurrencyType())
				|| !BoardStorageManager.Instance.StoreBoardItem(item.ItemId, item.BaseItem.GetQuantity(), true))
			{
				return false;
			}
			CurrencyManager.Instance.SpendCurrency(item.GetCurrencyCost(), item.GetCurrencyType());
			grocerItem.TakeOne(MaxStock, GrocerMessage.restockSeconds);
			ChangeEventController.Instance.AddChangeEvent(new PurchaseGrocerItemChangeEventMessage(CellId, item.ItemId, item.GetCurrencyCost()));
			return true;
		}
	}
}
