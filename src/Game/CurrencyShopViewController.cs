/*
 * Runs a currency shop dialog: one pack list per currency type, a cell per pack, and the purchase
 * flow. Present queues ShowView. ShowView pushes the HUD's currency state and configures the view.
 * When the view begins to show, it hands its container back through InitializeItemViews. The pool
 * then builds its cells from this controller as its delegate. A purchase shows a processing view,
 * then a confirmation or an error message. Dismissal undoes the HUD push, the queue entry, the
 * cells and the subscription.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.CurrencyShop;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	public class CurrencyShopView : MonoBehaviour, IViewEventSubscriber, IViewShowBeginSubscriber
	{
		[SerializeField]
		private FontController _headerLabel;
		[SerializeField]
		private RectTransform _itemsContainer;

		private CurrencyShopViewController _controller;

		void Awake()
		{
			// The helper reports OnViewShowBegin to this view; OnDestroy unsubscribes from the
			// same helper.
			this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
		}

		void OnDestroy()
		{
			GetComponent<ViewShowHideHelper>().Unsubscribe(this);
		}

		public void Configure(CurrencyShopViewController controller)
		{
			_controller = controller;
			_headerLabel.text = controller.HeaderText;
		}

		/// <summary>
		/// Cells are built each time the dialog begins to show, not when it is configured.
		/// </summary>
		public void OnViewShowBegin(GameObject view)
		{
			_controller.InitializeItemViews(_itemsContainer);
		}
	}

	/// <summary>
	/// The gem shop or the coin shop: every pack of the currency, cheapest first, bought through the
	/// store; a bought pack is confirmed, and a refused one tells the store's reason.
	/// </summary>
	public class CurrencyShopViewController : ICurrencyShopItemDataSource, ICurrencyShopDelegate, IViewControllerPoolDelegate<CurrencyShopItemViewController>, IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly bool _isFavor;
		private readonly List<ICurrencyShopItem> _items;
		private readonly ViewControllerPool<CurrencyShopItemViewController> _itemViewControllerPool;
		private RectTransform _itemsContainer;
		private Dialog _dialog;

		public CurrencyShopViewController(bool isFavor)
		{
			_isFavor = isFavor;
			// BonusAmount takes the pack at index 0 as its base rate, so the order the factory
			// returns matters.
			_items = CurrencyPackageFactory.Instance.GetPackages(isFavor ? CurrencyManager.CurrencyType.FAVORPOINTS : CurrencyManager.CurrencyType.CASH);
			_itemViewControllerPool = new ViewControllerPool<CurrencyShopItemViewController>(this);
		}

		public string HeaderText
		{
			get { return _isFavor ? AppSharedStrings.GemStore : AppSharedStrings.CoinStore; }
		}

		public static void Present(CurrencyShopViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CurrencyShopDialog", dialog => {
				_dialog = dialog;
				// Popped again in OnViewDismiss.
				Singleton<HUDStack>.Instance.Push(HUDStack.State.Currency);
				dialog.GetComponent<CurrencyShopView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void InitializeItemViews(RectTransform itemsContainer)
		{
			// Stored before the refresh because MakePoolableViewController parents every cell to
			// this container.
			_itemsContainer = itemsContainer;
			_itemViewControllerPool.Refresh();
		}

		public CurrencyShopItemViewController MakePoolableViewController(int index)
		{
			// Every cell uses the same prefab, and _isFavor is passed as showsBonus, so only the
			// favor shop shows bonuses.
			return new CurrencyShopItemViewController(_itemsContainer.gameObject, this, this, _items[index], "CurrencyShopGemCell", _isFavor, index);
		}

		public void RefreshPoolableViewController(CurrencyShopItemViewController viewController, int index)
		{
		}

		public int PoolCount
		{
			get { return _items.Count; }
		}

		/// <summary>
		/// The extra currency a pack gives over the cheapest pack's rate.
		/// </summary>
		public int BonusAmount(int itemIndex)
		{
			var first = _items[0];
			var pack = _items[itemIndex];
			// Example: the base pack gives 100 for a price of 1, and a pack gives 550 for 5, so
			// 550 - 5 × 100 = 50. The base pack itself comes out near 0.
			return (int)Mathf.Round(pack.RewardAmount - pack.Price * ((float)first.RewardAmount / first.Price));
		}

		public void OnPurchasePressed(ICurrencyShopItem item, int index)
		{
			// Each of the three purchase callbacks closes this processing view; the third is
			// Dismiss itself.
			ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
			item.Purchase(receipt => {
				ProcessingViewController.Dismiss();
				// The cell is found in the pool by the same index, and its image and amount fill
				// the confirmation.
				var cell = _itemViewControllerPool[index];
				CurrencyShopConfirmationViewController.Present(new CurrencyShopConfirmationViewController(cell.ImagePath, cell.RewardAmount, _isFavor, () => {}), ViewPresentation.Immediate);
			}, error => {
				ProcessingViewController.Dismiss();
				// The store's error text becomes the message body under the failure title.
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, error), ViewPresentation.Immediate);
			}, ProcessingViewController.Dismiss);
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<HUDStack>.Instance.Remove(HUDStack.State.Currency);
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			// Clears the cells so that the next show builds them afresh.
			_itemViewControllerPool.Clear();
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
