/*
 * Shows a dialog offering gem packs when the player lacks currency, and carries a purchase from
 * the buy tap to the reward animation. Present queues ShowView, which builds the dialog, and the
 * view then calls InitializeItemViews to fetch packs whose cells the pool builds. A tap runs
 * OnPurchasePressed, and then one of three store callbacks. A success shows a confirmation, then a
 * coin animation, and finally raises OnPurchaseComplete. Each step sends an IAP tracking event,
 * and _purchasedPack decides whether closing the dialog logs a dismissal.
 */
namespace Belsavel.Game
{
    using System;
    using System.Collections.Generic;
    using Belsavel.CurrencyShop;
    using Belsavel.Core;
    using Belsavel.Game;
    using Belsavel.S8Log;
    using Belsavel.UI;
    using UnityEngine;

    /// <summary>
    /// Acts as data source and delegate for the dialog view, the shop cells and their pool, and
    /// listens for the dialog's view events and dismissal.
    /// </summary>
    public class NotEnoughGemsViewController : ICurrencyShopItemDataSource, ICurrencyShopDelegate, INotEnoughCurrencyDataSource, INotEnoughCurrencyDelegate, IViewControllerPoolDelegate<CurrencyShopItemViewController>, Belsavel.UI.IViewEventSubscriber, IViewDismissSubscriber
    {
        private static string kTrackingChannel;
        private static string kTrackingViewName;
        private static string kTrackingAction;
        private static string kTrackingActionDismissed;
        private static string kTrackingActionBuyClicked;
        private static string kTrackingActionResponse;
        private static string kTrackingSuccess;
        private static string kTrackingFailed;
        private Dialog _dialog;
        private RectTransform _shopItemViewsContainer;
        /// <summary>
        /// Builds at most PoolCount cells, each bound to the pack at the same index in
        /// _favorPurchasables.
        /// </summary>
        private ViewControllerPool<CurrencyShopItemViewController> _currencyShopItemViewControllerPool;
        /// <summary>
        /// Currency amount the player is short of. It is shown in the body text and sent as
        /// CurrencyCost in every tracking event.
        /// </summary>
        private int _currencyCount;
        /// <summary>
        /// Holds the packs sorted by ascending price once GetGemPackages runs, so index 0 is the
        /// cheapest and serves as the baseline in BonusAmount.
        /// </summary>
        private List<ICurrencyShopItem> _favorPurchasables;
        /// <summary>
        /// Recorded on each buy tap so the asynchronous store callbacks know which cell and product
        /// the response belongs to.
        /// </summary>
        private int _lastPurchaseAttemptedIndex;
        private ICurrencyShopItem _lastPurchaseAttemptedItem;
        private NotEnoughCurrencyView _notEnoughCurrencyView;
        private HUDView _hudView;
        private S8LogIAPTrackData _trackingData;
        /// <summary>
        /// Set on a successful purchase so that OnViewDismiss skips the "Dismissed" tracking event.
        /// </summary>
        private bool _purchasedPack;
        /// <summary>
        /// The static constructor gives this an empty delegate, so raising it with no subscribers
        /// does not throw.
        /// </summary>
        public static event Action OnPurchaseComplete;

        /// <summary>
        /// _trackingData is optional. When it is given, it is used once to log the "Viewed" event
        /// after packages arrive.
        /// </summary>
        public NotEnoughGemsViewController(int currencyCount, S8LogIAPTrackData trackingData = null)
        {
            this._currencyCount = currencyCount;
            this._favorPurchasables = new List<ICurrencyShopItem>();
            this._hudView = ViewManagerRegistry.MainViewManager.GetComponentInChildren<HUDView>();
            this._trackingData = trackingData;
            this._currencyShopItemViewControllerPool = new ViewControllerPool<CurrencyShopItemViewController>(this);
        }

        /// <summary>
        /// Queues ShowView with the presentation manager. OnViewDismiss removes the same method
        /// delegate, so the queue entry is matched and dropped.
        /// </summary>
        public static void Present(NotEnoughGemsViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
        }

        static NotEnoughGemsViewController()
        {
            kTrackingChannel = "GemUpsellIAP";
            kTrackingViewName = "GemUpsellView";
            kTrackingAction = "Viewed";
            kTrackingActionDismissed = "Dismissed";
            kTrackingActionBuyClicked = "BuyClicked";
            kTrackingActionResponse = "ResponseRecieved";
            kTrackingSuccess = "Sucess";
            kTrackingFailed = "Failed";
            OnPurchaseComplete = delegate {};
        }

        /// <summary>
        /// The dialog is created through a callback, so setup happens only when it exists. The
        /// currency HUD state and the animation subscription pushed here are undone in
        /// OnViewDismiss.
        /// </summary>
        public void ShowView()
        {
            ViewManagerRegistry.MainViewManager.Create<Dialog>("NotEnoughCurrencyDialog", delegate (Dialog dialog)
            {
                this._dialog = dialog;
                Singleton<HUDStack>.Instance.Push(HUDStack.State.Currency);
                CurrencyShopAnimatedCoinViewController.OnAnimationComplete += this.HandleOnAnimationComplete;
                this._notEnoughCurrencyView = this._dialog.GetComponent<NotEnoughCurrencyView>();
                this._notEnoughCurrencyView.Configure(this);
                this._dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                this._dialog.SubscribeToViewEvents(this);
                this._dialog.Show();
            });
        }

        /// <summary>
        /// Undoes everything ShowView registered, clears the pooled cells and stops listening to
        /// the dialog's events.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            Singleton<HUDStack>.Instance.Remove(HUDStack.State.Currency);
            Singleton<ViewPresentationManager>.Instance.Remove(this.ShowView);
            CurrencyShopAnimatedCoinViewController.OnAnimationComplete -= this.HandleOnAnimationComplete;
            // Logs "Dismissed" only when the dialog closes without a successful purchase. It lists
            // the same at most two pack ids the dialog showed.
            if (!(this._purchasedPack))
            {
                S8LogIAPTrackData trackDataWithCategory = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
                if (trackDataWithCategory != null)
                {
                    List<string> packagesSurfaced = new List<string>();
                    for (int i = 0; (i < 2) && (i < this._favorPurchasables.Count); i++)
                    {
                        packagesSurfaced.Add(this._favorPurchasables[i].ItemId.ToString());
                    }
                    trackDataWithCategory.Channel = kTrackingChannel;
                    trackDataWithCategory.ViewName = kTrackingViewName;
                    trackDataWithCategory.Action = kTrackingActionDismissed;
                    trackDataWithCategory.PackagesSurfaced = packagesSurfaced;
                    trackDataWithCategory.IsFunnelStart = false;
                    trackDataWithCategory.CurrencyCost = this._currencyCount;
                    trackDataWithCategory.Send();
                }
            }
            this._currencyShopItemViewControllerPool.Clear();
            this._dialog.UnsubscribeToViewEvents(this);
        }

        /// <summary>
        /// Called by the pool for indices below PoolCount. Each cell gets this controller as both
        /// data source and delegate, plus its own index, which later returns through
        /// OnPurchasePressed.
        /// </summary>
        public CurrencyShopItemViewController MakePoolableViewController(int index)
        {
            return new CurrencyShopItemViewController(this._shopItemViewsContainer.gameObject, this, this, this._favorPurchasables[index], "CurrencyShopGemCell", true, index);
        }

        /// <summary>
        /// Gives the extra reward a pack offers over the cheapest pack's reward-per-price rate. An
        /// index past the end yields 0.
        /// </summary>
        public int BonusAmount(int itemIndex)
        {
            if (itemIndex >= (this._favorPurchasables.Count))
            {
                return 0;
            }
            ICurrencyShopItem firstPack = this._favorPurchasables.GetFirst<ICurrencyShopItem>();
            ICurrencyShopItem pack = this._favorPurchasables[itemIndex];
            // For example, if the first pack costs 5 for 100 gems (20 per unit) and this pack
            // costs 10 for 250, the result is 250 − 10 × 20 = 50. The first pack itself always
            // yields 0.
            return (int) Mathf.Round(pack.RewardAmount - (pack.Price * (((float) firstPack.RewardAmount) / firstPack.Price)));
        }

        /// <summary>
        /// Leaves existing cells unchanged.
        /// </summary>
        public void RefreshPoolableViewController(CurrencyShopItemViewController viewController, int index)
        {
        }

        /// <summary>
        /// The dialog shows no more than two packs, matching the two ids logged as surfaced.
        /// </summary>
        public int PoolCount
        {
            get
            {
                return Math.Min(2, this._favorPurchasables.Count);
            }
        }

        public string HeaderText
        {
            get
            {
                return AppSharedStrings.UpsellFavorTitle;
            }
        }

        public string RequiredActionText
        {
            get
            {
                return string.Format(AppSharedStrings.UpsellFavorBody, this._currencyCount);
            }
        }

        public bool ShouldShowMultiOptionDescriptor
        {
            get
            {
                return true;
            }
        }

        public INotEnoughCurrencyDelegate NotEnoughCurrencyDelegate
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Callback for the package request. It stores and sorts the list, logs the one-time
        /// "Viewed" event, then rebuilds the cells.
        /// </summary>
        private void GetGemPackages(List<ICurrencyShopItem> items)
        {
            this._favorPurchasables = items;
            this._favorPurchasables.Sort(delegate (ICurrencyShopItem itemA, ICurrencyShopItem itemB) {
                return itemA.Price.CompareTo(itemB.Price);
            });
            // items is the same list object that was just sorted, so the ids logged here are the
            // cheapest two.
            if (this._trackingData != null)
            {
                List<string> packagesSurfaced = new List<string>();
                for (int i = 0; (i < 2) && (i < items.Count); i++)
                {
                    packagesSurfaced.Add(items[i].ItemId.ToString());
                }
                this._trackingData.Channel = kTrackingChannel;
                this._trackingData.ViewName = kTrackingViewName;
                this._trackingData.Action = kTrackingAction;
                this._trackingData.PackagesSurfaced = packagesSurfaced;
                this._trackingData.IsFunnelStart = true;
                this._trackingData.CurrencyCost = this._currencyCount;
                this._trackingData.Send();
                // Cleared after sending, so a later package callback does not log "Viewed" a
                // second time.
                this._trackingData = null;
            }
            // Rebuilding cells calls MakePoolableViewController, which reads
            // _shopItemViewsContainer set in InitializeItemViews.
            this._currencyShopItemViewControllerPool.Refresh();
        }

        /// <summary>
        /// The container must be stored before the request, because the callback's Refresh places
        /// the new cells in it.
        /// </summary>
        public void InitializeItemViews(RectTransform partsContainer)
        {
            this._shopItemViewsContainer = partsContainer;
            Singleton<CurrencyPackageFactory>.Instance.GetFavorPackages(this._currencyCount, this.GetGemPackages);
        }

        public void OnClosePressed()
        {
            this._dialog.Hide();
        }

        /// <summary>
        /// Blocks input with a processing dialog, records which item was tapped, logs "BuyClicked",
        /// and starts the store purchase. Exactly one of the three callbacks is expected to end the
        /// pending state.
        /// </summary>
        public void OnPurchasePressed(ICurrencyShopItem item, int index)
        {
            this.HandlePurchasePending();
            this._lastPurchaseAttemptedIndex = index;
            this._lastPurchaseAttemptedItem = item;
            S8LogIAPTrackData trackDataWithCategory = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            if (trackDataWithCategory != null)
            {
                trackDataWithCategory.Channel = kTrackingChannel;
                trackDataWithCategory.ViewName = kTrackingViewName;
                trackDataWithCategory.Action = kTrackingActionBuyClicked;
                trackDataWithCategory.PackageName = item.ProductId;
                trackDataWithCategory.IsFunnelStart = false;
                trackDataWithCategory.CurrencyCost = this._currencyCount;
                trackDataWithCategory.Send();
            }
            item.Purchase(this.PurchaseSuccessCallback, this.PurchaseErrorCallback, this.CancelPurchaseCallback);
        }

        /// <summary>
        /// Logs a successful response and marks the pack as bought. It then shows a confirmation
        /// using the image and reward of the cell at the recorded index. When that confirmation
        /// finishes, OnPurchaseConfirmationComplete runs.
        /// </summary>
        private void PurchaseSuccessCallback(string successMessage)
        {
            S8LogIAPTrackData trackDataWithCategory;
            CurrencyShopItemViewController controller;
            CurrencyShopConfirmationViewController confirmationController;
            ProcessingViewController.Dismiss();
            trackDataWithCategory = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            if (trackDataWithCategory != null)
            {
                trackDataWithCategory.Channel = kTrackingChannel;
                trackDataWithCategory.ViewName = kTrackingViewName;
                trackDataWithCategory.Action = kTrackingActionResponse;
                trackDataWithCategory.Status = kTrackingSuccess;
                trackDataWithCategory.PackageName = this._lastPurchaseAttemptedItem.ProductId;
                trackDataWithCategory.IsFunnelStart = false;
                trackDataWithCategory.CurrencyCost = this._currencyCount;
                trackDataWithCategory.Send();
            }
            this._purchasedPack = true;
            controller = this._currencyShopItemViewControllerPool[this._lastPurchaseAttemptedIndex];
            confirmationController = new CurrencyShopConfirmationViewController(controller.ImagePath, controller.RewardAmount, true, this.OnPurchaseConfirmationComplete);
            CurrencyShopConfirmationViewController.Present(confirmationController, ViewPresentation.Immediate);
            this.HandlePurchaseComplete();
        }

        /// <summary>
        /// Animates coins from the purchased cell's centre to the HUD gem counter. It disables
        /// input on the HUD and the dialog until HandleOnAnimationComplete restores it. With no HUD
        /// view, no animation plays and input is left unchanged.
        /// </summary>
        private void OnPurchaseConfirmationComplete()
        {
            if (this._hudView != null)
            {
                Vector3 gemPosition = this._hudView.GemPosition;
                CurrencyShopItemViewController controller = this._currencyShopItemViewControllerPool[this._lastPurchaseAttemptedIndex];
                CurrencyShopAnimatedCoinViewController coinAnimationController = new CurrencyShopAnimatedCoinViewController(ViewManagerRegistry.MainViewManager.gameObject, true, this._notEnoughCurrencyView.purchaseAnimationDuration, this._notEnoughCurrencyView.purchaseAnimationMultiplier, controller.ItemViewCenterPosition, gemPosition, this._lastPurchaseAttemptedIndex);
                CurrencyShopAnimatedCoinViewController.Present(coinAnimationController);
                this._hudView.GetComponent<CanvasGroup>().interactable = false;
                this._notEnoughCurrencyView.GetComponent<CanvasGroup>().interactable = false;
            }
        }

        /// <summary>
        /// Presents the processing overlay and puts every pooled cell into its pending state.
        /// HandlePurchaseComplete reverses both.
        /// </summary>
        private void HandlePurchasePending()
        {
            ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
            foreach (CurrencyShopItemViewController controller in this._currencyShopItemViewControllerPool)
            {
                controller.HandlePurchasePending();
            }
        }

        private void HandlePurchaseComplete()
        {
            ProcessingViewController.Dismiss();
            foreach (CurrencyShopItemViewController controller in this._currencyShopItemViewControllerPool)
            {
                controller.HandlePurchaseComplete();
            }
        }

        /// <summary>
        /// Subscribed only while the dialog is shown. It restores input on both canvas groups and
        /// notifies listeners that the purchase finished.
        /// </summary>
        private void HandleOnAnimationComplete()
        {
            this._hudView.GetComponent<CanvasGroup>().interactable = true;
            this._notEnoughCurrencyView.GetComponent<CanvasGroup>().interactable = true;
            OnPurchaseComplete();
        }

        /// <summary>
        /// Logs a failed response with the store's error text, shows that text in a message dialog,
        /// and returns the cells to their normal state.
        /// </summary>
        private void PurchaseErrorCallback(string errorMsg)
        {
            S8LogIAPTrackData trackDataWithCategory = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            if (trackDataWithCategory != null)
            {
                trackDataWithCategory.Channel = kTrackingChannel;
                trackDataWithCategory.ViewName = kTrackingViewName;
                trackDataWithCategory.Action = kTrackingActionResponse;
                trackDataWithCategory.Status = kTrackingFailed;
                trackDataWithCategory.PackageName = this._lastPurchaseAttemptedItem.ProductId;
                trackDataWithCategory.IsFunnelStart = false;
                trackDataWithCategory.CurrencyCost = this._currencyCount;
                trackDataWithCategory.ErrorInfo = errorMsg;
                trackDataWithCategory.Send();
            }
            MessageViewController controller = new MessageViewController(AppSharedStrings.FailMessageTitle, errorMsg, "MessageDialog", null, null, null, null, false);
            MessageViewController.Present(controller, ViewPresentation.Immediate);
            this.HandlePurchaseComplete();
        }

        /// <summary>
        /// A cancel only ends the pending state and sends no tracking event.
        /// </summary>
        private void CancelPurchaseCallback()
        {
            this.HandlePurchaseComplete();
        }

    }
}
