using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The shops of every built grocer on the board, one of them current, and the storage that
	/// their ingredients go to.
	/// </summary>
	public class GrocerInventoryModel : IGrocerInventoryDataSource, IGrocerInventoryDelegate
	{
		private List<GrocerElementInventoryModel> _shops = new List<GrocerElementInventoryModel>();

		public int NumberOfAvailableShops
		{
			get { return _shops.Count; }
		}

		public int CurrentShopIndex { get; private set; }

		public bool ShouldShowCloseButton
		{
			get { return true; }
		}

		public int GetStorageCapacity()
		{
			return GetStorageCellBehaviour().Capacity;
		}

		public bool IsStorageOverCapacity()
		{
			return GetCurrentStorageCount() > GetStorageCapacity();
		}

		public int GetCurrentStorageCount()
		{
			return BoardStorageManager.Instance.StoredCount;
		}

		public StorageCellBehaviour GetStorageCellBehaviour()
		{
			return BoardStorageManager.Instance.GetDefaultStorageCell();
		}

		public GrocerElementInventoryModel LoadGrocerModel(int index)
		{
			return index >= 0 && index < _shops.Count ? _shops[index] : null;
		}

		/// <summary>
		/// The shop that sells the ingredient becomes current, with the ingredient first.
		/// </summary>
		public void ReorderByIngredient(int ingredientId)
		{
			CurrentShopIndex = _shops.FindIndex(shop => shop.Sells(ingredientId));
			_shops.ForEach(shop => shop.Reorder(ingredientId));
		}

		/// <summary>
		/// The grocer's own shop becomes current; a grocer that is not built has none.
		/// </summary>
		public void ReorderByCellAndItemId(ulong cellId, int itemId)
		{
			CurrentShopIndex = _shops.FindIndex(shop => shop.CellId == cellId && shop.GrocerItemId == itemId);
			_shops.ForEach(shop => shop.Reorder(0));
		}

		/// <summary>
		/// One shop for each built grocer, with the ingredients of its type that its shelf holds.
		/// </summary>
		public void RefreshModel()
		{
			var grocers = Object.FindObjectsOfType<GrocerShopBehaviour>().Where(grocer => grocer.IsFullyBuilt).OrderBy(grocer => grocer.GrocerModel.GrocerType).ThenBy(grocer => grocer.CellId).ToList();
			_shops = grocers.Select(grocer => new GrocerElementInventoryModel(ShelfOf(grocer), grocer.CellId, grocer.ItemId)).ToList();
			_shops.ForEach(shop => shop.Reorder(0));
			GrocerOrderRegistry.Register(grocers.Select(grocer => grocer.ItemId));
			CurrentShopIndex = System.Math.Min(CurrentShopIndex, System.Math.Max(0, _shops.Count - 1));
		}

		private static List<GrocerItem> ShelfOf(GrocerShopBehaviour grocer)
		{
			return AppItemList.Instance.GetIngredientsForGrocer(grocer.GrocerModel.GrocerType)
				.Where(item => UserGrocerItemDictionary.Instance[grocer.ItemId, item.ItemId] != null)
				.Select(item => new GrocerItem(item, UserGrocerItemDictionary.Instance[grocer.ItemId, item.ItemId])).ToList();
		}

		public void OnPrevGrocerModel()
		{
			CurrentShopIndex = (CurrentShopIndex + _shops.Count - 1) % _shops.Count;
		}

		public void OnNextGrocerModel()
		{
			CurrentShopIndex = (CurrentShopIndex + 1) % _shops.Count;
		}
	}
}
