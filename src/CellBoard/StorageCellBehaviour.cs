using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// The storage building: it holds up to its capacity of items, and is upgraded for coins to the
	/// bigger one.
	/// </summary>
	[RequireComponent(typeof(AppCell))]
	public class StorageCellBehaviour : MonoBehaviour
	{
		private AppCell Cell
		{
			get { return GetComponent<AppCell>(); }
		}

		private StorageItemMessage StorageItem
		{
			get { return AppItemList.Instance.LoadById(Cell.ItemId).StorageItem; }
		}

		public int Capacity
		{
			get { return StorageItem.capacity; }
		}

		public bool CanUpgrade
		{
			get { return StorageItem.upgradeItemId != 0; }
		}

		public int UpgradeCost
		{
			get { return StorageItem.upgradeCost; }
		}

		/// <summary>
		/// Becomes the bigger storage, refused without the coins.
		/// </summary>
		public bool Upgrade()
		{
			var storage = StorageItem;
			if (!CanUpgrade || !CurrencyManager.Instance.SpendCurrency(storage.upgradeCost, CurrencyManager.CurrencyType.CASH))
			{
				return false;
			}
			ChangeEventController.Instance.AddChangeEvent(new UpgradeStorageChangeEventMessage(Cell.CellId, storage.upgradeItemId, storage.upgradeCost));
			Cell.CellInfo.BaseCell.itemId = storage.upgradeItemId;
			Cell.ReloadItem();
			BoardStorageManager.NotifyStorageChanged();
			return true;
		}
	}
}
