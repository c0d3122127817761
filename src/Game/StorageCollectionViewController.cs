/*
 * Lists the stored items in the storage dialog's collection view and lets each one be thrown away.
 * GetElementsCount rebuilds the cached id list, so the collection has to count before it sets up
 * cells. OnSetupElement reads that list by index to configure each fixed-size cell. Discarding
 * records a change event, unstores the item and asks the parent dialog to refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class StorageCollectionItemView : MonoBehaviour, IConfigurable<StorageCollectionItemViewConfig>, ICollectionViewElement
	{
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private FontController _amountLabel;
		[SerializeField]
		private GameObject _deleteButton;

		private StorageCollectionItemViewConfig _config;

		public int Index { get; set; }

		public void Configure(StorageCollectionItemViewConfig config)
		{
			_config = config;
			_thumbnail.AsyncLoadSprite(config.thumbnail);
			_amountLabel.text = config.amount.ToString();
			_deleteButton.SetActive(config.showDeleteButton);
		}

		public void OnDeletePressed()
		{
			_config.controller.DiscardItem(_config.itemId);
		}
	}

	/// <summary>
	/// The items in storage, one cell each; an item can be thrown away to make room.
	/// </summary>
	public class StorageCollectionViewController : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		private const string kItemPrefab = "StorageItem";

		private readonly StorageViewController _parentViewController;
		private List<int> _itemIds = new List<int>();

		public StorageCollectionViewController(StorageViewController parentViewController)
		{
			_parentViewController = parentViewController;
		}

		/// <summary>
		/// Takes the ids from the item list that storage holds, leaving out the social points item.
		/// They are sorted ascending so a cell index keeps meaning the same item between reloads.
		/// </summary>
		private static List<int> StoredItemIds()
		{
			var socialPoints = AppConstants.Instance.SocialPointsItemId;
			return AppItemList.Instance.Data.data.Keys.Where(itemId => itemId != socialPoints && BoardStorageManager.Instance.HasItem(itemId)).OrderBy(itemId => itemId).ToList();
		}

		public void DiscardItem(int itemId)
		{
			// The whole stored quantity is discarded, not one unit: with 7 stored, the change
			// event carries 7 and 7 are unstored.
			var quantity = BoardStorageManager.Instance.GetNumberInStorage(itemId);
			Core.ChangeEvents.ChangeEventController.Instance.AddChangeEvent(new ChangeEvents.DiscardIngredientChangeEventMessage(itemId, quantity));
			BoardStorageManager.Instance.UnstoreItem(itemId, quantity);
			// The refresh reconfigures the parent view, which recounts and rebuilds this list.
			_parentViewController.Refresh();
		}

		public int GetElementsCount()
		{
			// The cache is refreshed on every count, so after a discard the ids match what storage
			// now holds.
			_itemIds = StoredItemIds();
			return _itemIds.Count;
		}

		public string GetElementName(int index)
		{
			return kItemPrefab;
		}

		public string GetStandinName(int index)
		{
			return kItemPrefab;
		}

		public Size GetElementSize(int index)
		{
			// Every cell is a fixed 120 by 120; the flexible sizes below are zero.
			return new Size(120, 120);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(120, 120);
		}

		public int GetElementFlexibleWidth(int index)
		{
			return 0;
		}

		public int GetElementFlexibleHeight(int index)
		{
			return 0;
		}

		public void OnSetupElement(ICollectionViewElement element)
		{
			// element.Index indexes the list cached by the last GetElementsCount.
			var itemId = _itemIds[element.Index];
			((StorageCollectionItemView)element).Configure(new StorageCollectionItemViewConfig
			{
				showDeleteButton = true,
				itemId = itemId,
				thumbnail = AppItemList.Instance.LoadById(itemId).CellBoardItem.thumbnail,
				amount = BoardStorageManager.Instance.GetNumberInStorage(itemId),
				controller = this
			});
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
		}
	}
}
