using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// How many of each item the user holds in storage, from the game context, kept up to date as
	/// items are stored and taken out.
	/// </summary>
	public class BoardStorageManager : GameContextModel<IntToIntDictionaryMessage, BoardStorageManager>
	{
		public static event Action OnStorageChanged = delegate {};

		private Dictionary<int, int> _itemCounts = new Dictionary<int, int>();

		void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}

		void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (updatedKeys.ContainsKey(propertyName))
			{
				_itemCounts = new Dictionary<int, int>(Data.data);
				OnStorageChanged();
			}
		}

		public int GetNumberInStorage(int itemId)
		{
			int count;
			return _itemCounts.TryGetValue(itemId, out count) ? count : 0;
		}

		public bool HasItem(int itemId)
		{
			return GetNumberInStorage(itemId) > 0;
		}

		/// <summary>
		/// Adds the items and returns whether they were stored.
		/// </summary>
		public bool StoreBoardItem(int itemId, int quantity, bool checkCapacity)
		{
			if (checkCapacity && GetDefaultStorageCell() != null && StoredCount + quantity > GetDefaultStorageCell().Capacity)
			{
				return false;
			}
			_itemCounts[itemId] = GetNumberInStorage(itemId) + quantity;
			OnStorageChanged();
			return true;
		}

		/// <summary>
		/// The items that take room: all but the social points, which are kept apart.
		/// </summary>
		public int StoredCount
		{
			get
			{
				var socialPoints = AppConstants.Instance.SocialPointsItemId;
				var count = 0;
				foreach (var entry in _itemCounts)
				{
					if (entry.Key != socialPoints)
					{
						count += entry.Value;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// The storage building whose capacity counts, or null where there is none.
		/// </summary>
		public StorageCellBehaviour GetDefaultStorageCell()
		{
			return FindObjectOfType<StorageCellBehaviour>();
		}

		public static void NotifyStorageChanged()
		{
			OnStorageChanged();
		}

		/// <summary>
		/// Takes the items out; an item with none left leaves the storage.
		/// </summary>
		public void UnstoreItem(int itemId, int quantity)
		{
			int left = GetNumberInStorage(itemId) - quantity;
			if (left > 0)
			{
				_itemCounts[itemId] = left;
			}
			else
			{
				_itemCounts.Remove(itemId);
			}
			OnStorageChanged();
		}
	}
}
