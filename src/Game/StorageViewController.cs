using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class AnimatorShowHideDelegate : MonoBehaviour
	{
		protected AnimatorStateMachineAdapter Adapter
		{
			get { return GetComponent<AnimatorStateMachineAdapter>(); }
		}
	}

	public class StorageView : MonoBehaviour
	{
		[SerializeField]
		private FontController _capacityLabel;
		[SerializeField]
		private FontController _upgradeCostLabel;
		[SerializeField]
		private GameObject _upgradeButton;
		[SerializeField]
		private GameObject _upgradeHighlight;
		[SerializeField]
		private StorageCollectionView _collectionView;

		private StorageViewController _controller;

		public void Configure(StorageViewController controller)
		{
			_controller = controller;
			_capacityLabel.text = string.Format("{0}/{1}", controller.StoredCount, controller.Capacity);
			_upgradeButton.SetActive(controller.CanUpgrade);
			_upgradeCostLabel.text = controller.UpgradeCost.ToString();
			_upgradeHighlight.SetActive(controller.HighlightUpgrade && controller.CanUpgrade);
			_collectionView.Configure(controller.CollectionViewController);
		}

		public void OnUpgradePressed()
		{
			_controller.Upgrade();
		}
	}

	/// <summary>
	/// The storage: what it holds out of its capacity, and its upgrade, which a quest may point at.
	/// </summary>
	public class StorageViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly StorageCellBehaviour _cell;
		private Dialog _dialog;

		public StorageViewController(StorageCellBehaviour cell) : this(cell, false)
		{
		}

		public StorageViewController(StorageCellBehaviour cell, bool highlightUpgrade)
		{
			_cell = cell;
			HighlightUpgrade = highlightUpgrade;
			CollectionViewController = new StorageCollectionViewController(this);
		}

		public bool HighlightUpgrade { get; private set; }

		public StorageCollectionViewController CollectionViewController { get; private set; }

		public int StoredCount { get { return BoardStorageManager.Instance.StoredCount; } }

		public int Capacity { get { return _cell.Capacity; } }

		public bool CanUpgrade { get { return _cell.CanUpgrade; } }

		public int UpgradeCost { get { return _cell.UpgradeCost; } }

		public static void Present(StorageViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("StorageDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<StorageView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void Refresh()
		{
			_dialog.GetComponent<StorageView>().Configure(this);
		}

		/// <summary>
		/// The bigger storage for coins, with its animation; without the coins the player is told.
		/// </summary>
		public void Upgrade()
		{
			if (!_cell.Upgrade())
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughCoins), ViewPresentation.Immediate);
				return;
			}
			Refresh();
			_dialog.GetComponent<StorageViewShowHideDelegate>().BeginStorageIncrease();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}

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

		private static List<int> StoredItemIds()
		{
			var socialPoints = AppConstants.Instance.SocialPointsItemId;
			return AppItemList.Instance.Data.data.Keys.Where(itemId => itemId != socialPoints && BoardStorageManager.Instance.HasItem(itemId)).OrderBy(itemId => itemId).ToList();
		}

		public void DiscardItem(int itemId)
		{
			BoardStorageManager.Instance.UnstoreItem(itemId, BoardStorageManager.Instance.GetNumberInStorage(itemId));
			_parentViewController.Refresh();
		}

		public int GetElementsCount()
		{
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

	/// <summary>
	/// Tells that storage is full, with the way to the upgrade.
	/// </summary>
	public class StorageFullViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private ReusableView _slider;

		public static void Present(StorageFullViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>("StorageFullSlider", slider => {
				_slider = slider;
				slider.GetComponent<StorageFullView>().Configure(this);
				slider.GetOrAddComponent<TopMostView>();
				slider.SubscribeToViewEvents(this);
				slider.Show();
			});
		}

		public void OnUpgradeTapped()
		{
			CloseSlider();
			StorageViewController.Present(new StorageViewController(BoardStorageManager.Instance.GetDefaultStorageCell(), true), ViewPresentation.Immediate);
		}

		public void CloseSlider()
		{
			if (_slider != null)
			{
				_slider.Hide();
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_slider.UnsubscribeToViewEvents(this);
			_slider = null;
		}
	}
}
