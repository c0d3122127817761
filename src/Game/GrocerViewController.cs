/*
 * The grocer shop dialog. GrocerView fills its header, storage count over capacity, upgrade
 * container and highlight, close button, previous and next buttons and ingredient list from
 * GrocerViewController, and forwards its buttons back. The controller reads the shop from its data
 * source at the current shop index on each access and finds the grocer's building through that
 * shop's cell id. Buying, switching shops and a finished upgrade each reconfigure the whole view.
 * Present queues ShowView; dismissal takes it off the manager, unsubscribes and forgets the
 * dialog.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	public class GrocerView : MonoBehaviour
	{
		[SerializeField]
		private FontController _headerLabel;
		[SerializeField]
		private FontController _storageLabel;
		[SerializeField]
		private GameObject _upgradeContainer;
		[SerializeField]
		private GameObject _upgradeHighlight;
		[SerializeField]
		private GameObject _closeButton;
		[SerializeField]
		private GameObject _shopButtons;
		[SerializeField]
		private CollectionView _collectionView;

		private GrocerViewController _controller;

		public void Configure(GrocerViewController controller)
		{
			_controller = controller;
			var shop = controller.Shop;
			_headerLabel.text = shop.GrocerItemMessage.BaseItem.name;
			// Shows stored count over capacity, for example "12/40".
			_storageLabel.text = string.Format("{0}/{1}", controller.DataSource.GetCurrentStorageCount(), controller.DataSource.GetStorageCapacity());
			_upgradeContainer.SetActive(shop.ShouldShowUpgradeContainer);
			_upgradeHighlight.SetActive(controller.HighlightUpgrade);
			_closeButton.SetActive(controller.DataSource.ShouldShowCloseButton);
			// The previous and next buttons show only when there is more than one shop to move
			// between.
			_shopButtons.SetActive(controller.DataSource.NumberOfAvailableShops > 1);
			_collectionView.DataProvider = controller.CollectionViewController;
			_collectionView.ElementCallbackSubscriber = controller.CollectionViewController;
			// Reloaded after the controller is set as provider, and again on every reconfigure.
			_collectionView.ReloadData();
		}

		public void OnUpgradePressed()
		{
			_controller.Upgrade();
		}

		public void OnPrevPressed()
		{
			_controller.ShowOtherShop(false);
		}

		public void OnNextPressed()
		{
			_controller.ShowOtherShop(true);
		}
	}

	/// <summary>
	/// A grocer's shop: its ingredients to buy into storage, the storage's room, the other built
	/// grocers' shops, and the grocer's upgrade, which a quest may point at.
	/// </summary>
	public class GrocerViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "GrocerDialog";

		/// <summary>
		/// Steps between shops; the data source is then read for the shop now current.
		/// </summary>
		private readonly IGrocerInventoryDelegate _inventoryDelegate;
		private Dialog _dialog;

		public GrocerViewController(IGrocerInventoryDataSource dataSource, IGrocerInventoryDelegate inventoryDelegate, bool highlightUpgrade)
		{
			DataSource = dataSource;
			_inventoryDelegate = inventoryDelegate;
			HighlightUpgrade = highlightUpgrade;
			CollectionViewController = new GrocerElementCollectionViewController(this);
		}

		public IGrocerInventoryDataSource DataSource { get; private set; }

		public bool HighlightUpgrade { get; private set; }

		public bool IsViewShown { get; private set; }

		public bool IsViewDismissed { get; private set; }

		public GrocerElementCollectionViewController CollectionViewController { get; private set; }

		public GrocerElementInventoryModel Shop
		{
			// Read anew each time, so after a shop switch it returns the new shop; ShowView checks
			// it for null.
			get { return DataSource.LoadGrocerModel(DataSource.CurrentShopIndex); }
		}

		private GrocerShopBehaviour Grocer
		{
			// Finds the building by the current shop's cell id.
			get { return Cell.GetCellWithCellId(Shop.CellId).GetComponent<GrocerShopBehaviour>(); }
		}

		public static void Present(GrocerViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		/// <summary>
		/// A grocer that is not built yet has no shop to show.
		/// </summary>
		private void ShowView()
		{
			if (Shop == null)
			{
				// With no shop, ShowView takes itself off the manager and opens nothing.
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
				return;
			}
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				dialog.GetComponent<GrocerView>().Configure(this);
				// While the close button is hidden, back does nothing.
				if (DataSource.ShouldShowCloseButton)
				{
					dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				}
				else
				{
					dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
				}
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
				// Set once the dialog shows; IsViewDismissed is set on dismissal, and neither is
				// ever reset.
				IsViewShown = true;
			});
		}

		public void RefreshView()
		{
			// Does nothing before the dialog is created or after dismissal clears it.
			if (_dialog != null)
			{
				_dialog.GetComponent<GrocerView>().Configure(this);
			}
		}

		/// <summary>
		/// Buys one of the ingredient; a refusal for the storage's room or the coins is explained.
		/// </summary>
		public void Buy(GrocerItem item)
		{
			var shop = Shop;
			if (shop.PurchaseGrocerItem(item))
			{
				// After a purchase, the grocer's shelves are rechecked so its animator's
				// fully-stocked flag follows.
				Grocer.UpdateGrocerFullyStocked();
			}
			else if (DataSource.GetCurrentStorageCount() + item.Item.BaseItem.GetQuantity() > DataSource.GetStorageCapacity())
			{
				StorageFullViewController.Present(new StorageFullViewController(), ViewPresentation.Immediate);
			}
			else if (!CurrencyManager.Instance.CheckIfUserCanAfford(item.Item.GetCurrencyCost(), item.Item.GetCurrencyType()))
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughCoins), ViewPresentation.Immediate);
			}
			// The view is redrawn whether or not the purchase went through.
			RefreshView();
		}

		public void Upgrade()
		{
			// RefreshView is the callback, so a successful upgrade redraws this dialog.
			GrocerUpgradeViewController.Present(new GrocerUpgradeViewController(Grocer, RefreshView), ViewPresentation.Immediate);
		}

		public void ShowOtherShop(bool next)
		{
			if (next)
			{
				_inventoryDelegate.OnNextGrocerModel();
			}
			else
			{
				_inventoryDelegate.OnPrevGrocerModel();
			}
			// Redraws with the shop the delegate moved to.
			RefreshView();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			// Cleared so any later RefreshView does nothing.
			_dialog = null;
			IsViewDismissed = true;
		}
	}
}
