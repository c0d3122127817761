/*
 * When the player is short of cash, lists the cash packages in the not-enough-currency dialog with
 * the missing amount in its body. The controller is the data source and delegate for both the
 * dialog and its shop items, building one item controller per package through a pool. A successful
 * purchase hides the dialog and then runs the retry action; a failed one shows an error message.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.CurrencyShop;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Offers the coin packs when the player is short of coins for what they were doing; once a
	/// pack is bought, that is done again.
	/// </summary>
	public class NotEnoughCoinsViewController : INotEnoughCurrencyDataSource, INotEnoughCurrencyDelegate, ICurrencyShopItemDataSource, ICurrencyShopDelegate, IViewControllerPoolDelegate<CurrencyShopItemViewController>, IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly int _cashMissing;
		private readonly Action _retryAction;
		private readonly List<ICurrencyShopItem> _coinPackages;
		private readonly ViewControllerPool<CurrencyShopItemViewController> _itemViewControllerPool;
		private RectTransform _itemsContainer;
		private Dialog _dialog;

		public NotEnoughCoinsViewController(int cashMissing, Action retryAction)
		{
			_cashMissing = cashMissing;
			_retryAction = retryAction;
			// Fetched once at construction; the pool count and each item controller index into
			// this list.
			_coinPackages = CurrencyPackageFactory.Instance.GetPackages(CurrencyManager.CurrencyType.CASH);
			_itemViewControllerPool = new ViewControllerPool<CurrencyShopItemViewController>(this);
		}

		public static void Present(NotEnoughCoinsViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("NotEnoughCurrencyDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<NotEnoughCurrencyView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public string HeaderText
		{
			get { return AppSharedStrings.UpsellCoinsTitle; }
		}

		public string RequiredActionText
		{
			get { return string.Format(AppSharedStrings.UpsellCoinsBody, _cashMissing); }
		}

		public bool ShouldShowMultiOptionDescriptor
		{
			// The multi-option descriptor shows only with two or more packages.
			get { return _coinPackages.Count > 1; }
		}

		public INotEnoughCurrencyDelegate NotEnoughCurrencyDelegate
		{
			get { return this; }
		}

		public void InitializeItemViews(RectTransform partsContainer)
		{
			_itemsContainer = partsContainer;
			// The container must be set before the pool refreshes, because
			// MakePoolableViewController builds every item inside it.
			_itemViewControllerPool.Refresh();
		}

		public CurrencyShopItemViewController MakePoolableViewController(int index)
		{
			return new CurrencyShopItemViewController(_itemsContainer.gameObject, this, this, _coinPackages[index], "CurrencyShopGemCell", false, index);
		}

		/// <summary>
		/// Does nothing, so existing item controllers keep the package they were built with.
		/// </summary>
		public void RefreshPoolableViewController(CurrencyShopItemViewController viewController, int index)
		{
		}

		public int PoolCount
		{
			get { return _coinPackages.Count; }
		}

		public int BonusAmount(int itemIndex)
		{
			// No package shows a bonus.
			return 0;
		}

		public void OnPurchasePressed(ICurrencyShopItem item, int index)
		{
			// A processing view covers the purchase, and each of the three callbacks dismisses it.
			ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
			item.Purchase(receipt => {
				ProcessingViewController.Dismiss();
				_dialog.Hide();
				// The retry runs only after the dialog has been hidden.
				_retryAction();
			}, error => {
				ProcessingViewController.Dismiss();
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, error), ViewPresentation.Immediate);
			}, ProcessingViewController.Dismiss);
		}

		public void OnClosePressed()
		{
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			// The pooled item controllers are cleared before the controller unsubscribes from the
			// dialog.
			_itemViewControllerPool.Clear();
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
