/*
 * The storage dialog and its view. StorageView fills its labels and collection from
 * StorageViewController, whose properties read live values from BoardStorageManager and the
 * storage cell, so each Configure shows the current numbers. Present queues ShowView, which
 * creates the dialog and configures it. Refresh configures the shown dialog again after a discard
 * or an upgrade.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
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
			// Shows the stored count over the capacity, such as "12/20".
			_capacityLabel.text = string.Format("{0}/{1}", controller.StoredCount, controller.Capacity);
			_upgradeButton.SetActive(controller.CanUpgrade);
			// The cost label is set even when the upgrade button is hidden.
			_upgradeCostLabel.text = controller.UpgradeCost.ToString();
			// A requested highlight appears only while the cell can still upgrade.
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

		/// <summary>
		/// Opens without the upgrade highlight.
		/// </summary>
		public StorageViewController(StorageCellBehaviour cell) : this(cell, false)
		{
		}

		public StorageViewController(StorageCellBehaviour cell, bool highlightUpgrade)
		{
			_cell = cell;
			HighlightUpgrade = highlightUpgrade;
			// The collection controller holds this controller as its parent, so a discard can call
			// Refresh.
			CollectionViewController = new StorageCollectionViewController(this);
		}

		public bool HighlightUpgrade { get; private set; }

		public StorageCollectionViewController CollectionViewController { get; private set; }

		/// <summary>
		/// The stored count comes from BoardStorageManager, while capacity and upgrade values come
		/// from this cell.
		/// </summary>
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
			// Needs the dialog shown, since it reads the view from _dialog.
			_dialog.GetComponent<StorageView>().Configure(this);
		}

		/// <summary>
		/// The bigger storage for coins, with its animation; without the coins the player is told.
		/// </summary>
		public void Upgrade()
		{
			// A false result means the upgrade did not happen: the player gets the
			// not-enough-coins message, and there is no refresh or animation.
			if (!_cell.Upgrade())
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughCoins), ViewPresentation.Immediate);
				return;
			}
			// Refreshes first so the labels show the new capacity when the increase animation
			// begins.
			Refresh();
			_dialog.GetComponent<StorageViewShowHideDelegate>().BeginStorageIncrease();
		}

		public void OnViewDismiss(GameObject view)
		{
			// Drops the push if it is still queued, so the dialog is not shown again.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
