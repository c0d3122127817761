/*
 * Controls the value-pack purchase dialog. It shows up to three pack items, starts the store
 * purchase and logs each step of the purchase funnel as IAP tracking data. It can be built with an
 * item list and shown through the static Present. It can also be built empty and used as a notice:
 * SetNoticeMessage loads the items, and Present(type) queues the dialog only if that succeeded.
 * ShowView creates the dialog asynchronously and hands this controller to its view,
 * InitializeItemViews fills the pool, and OnViewDismiss undoes the HUD and queue changes.
 */
using System;
using System.Collections.Generic;
using Belsavel.UI;
using Belsavel.DisplayNotice;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.S8Log;
using UnityEngine;

namespace Belsavel.Game
{
    public class ValuePackViewController : INoticeViewController, IViewControllerPoolDelegate<ValuePackItemViewController>, IViewEventSubscriber, IViewDismissSubscriber
    {
        /// <summary>
        /// Upper bound on item views; PoolCount never exceeds it, even when more items are
        /// supplied.
        /// </summary>
        private const int kMaxPackItems = 3;
        
        private Dialog _dialog;
        private RectTransform _itemViewsContainer;
        private ViewControllerPool<ValuePackItemViewController> _valuePackItemViewControllerPool;
        private List<IValuePackItem> _valuePackItems;
        /// <summary>
        /// Set only by SetNoticeMessage when ValuePack has data; it gates the instance Present.
        /// </summary>
        private bool _showNotice = false;
        
        /// <summary>
        /// Leaves items and pool null, so SetNoticeMessage must succeed before the dialog can build
        /// its item views.
        /// </summary>
        public ValuePackViewController(){}

        public ValuePackViewController(List<IValuePackItem> items)
        {
            _valuePackItems = items;
            _valuePackItemViewControllerPool = new ViewControllerPool<ValuePackItemViewController>(this);
        }

        /// <summary>
        /// Queues ShowView without the _showNotice check that the instance Present uses.
        /// </summary>
        public static void Present(ValuePackViewController controller, ViewPresentation type)
        {
            ViewPresentationManager.Instance.Push(controller.ShowView, type);
        }

        public void ShowView()
        {
            Belsavel.UI.Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerRegistry.MainViewManager.Create<Dialog>("ValuePackDialog", (dialog)=>
                                {
                                    _dialog = dialog;
                                    // The HUD stays hidden until OnViewDismiss removes this Hidden
                                    // state.
                                    HUDStack.Instance.Push(HUDStack.State.Hidden);
                                    ValuePackView view = _dialog.GetComponent<ValuePackView>();
                                    view.Configure(this);
                                    ValuePack pack = ValuePack.Instance;
                                    // Logged as the funnel start; this viewed event is the only
                                    // one with IsFunnelStart set to true.
                                    S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
                                    if (trackData != null)
                                    {
                                        trackData.Action = "Viewed";
                                        trackData.Channel = "HUDDirectIAP";
                                        trackData.ViewName = "GameViewController";
                                        trackData.PackageName = pack.Product.Title;
                                        trackData.IsFunnelStart = true;
                                        trackData.PackagesSurfaced = new List<string>(){pack.Product.ProductId};
                                        trackData.Send();
                                    }
                                    _dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                                    _dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

                                    // Registers this controller, an IViewDismissSubscriber, for
                                    // the dialog's events before the dialog appears.
                                    _dialog.SubscribeToViewEvents(this);
                                    _dialog.Show();
                                });
        }

        /// <summary>
        /// The container must be stored before Refresh, since MakePoolableViewController parents
        /// each new item view to it.
        /// </summary>
        public void InitializeItemViews(RectTransform itemContainer)
        {
            _itemViewsContainer = itemContainer;
            _valuePackItemViewControllerPool.Refresh();
        }

        /// <summary>
        /// Reverses ShowView: removes the Hidden HUD state, drops ShowView from the presentation
        /// queue, clears the item views and stops listening, then logs the dismissal.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            HUDStack.Instance.Remove(HUDStack.State.Hidden);
            ViewPresentationManager.Instance.Remove(ShowView);
            _valuePackItemViewControllerPool.Clear();
            _dialog.UnsubscribeToViewEvents(this);
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            trackData.Action = "Dismissed";
            trackData.Channel = "HUDDirectIAP";
            trackData.ViewName = "ValuePackViewController";
            trackData.PackageName = ValuePack.Instance.Product.Title;
            trackData.IsFunnelStart = false;
            trackData.PackagesSurfaced = new List<string>(){ValuePack.Instance.Product.ProductId};
            trackData.Send();
        }

        public ValuePackItemViewController MakePoolableViewController(int index)
        {
            // The third argument is true for every shown item except the last. With three items,
            // indexes 0 and 1 get true and index 2 gets false.
            return new ValuePackItemViewController(_itemViewsContainer.gameObject, _valuePackItems[index], index < PoolCount - 1);
        }

        public void RefreshPoolableViewController(ValuePackItemViewController viewController, int index)
        {

        }

        public int PoolCount
        {
            // Example: five items give 3, and two items give 2.
            get { return Math.Min(kMaxPackItems, _valuePackItems.Count); }
        }

        public void Present(ViewPresentation type)
        {
            // Nothing is queued unless SetNoticeMessage succeeded.
            if(_showNotice)
                ViewPresentationManager.Instance.Push(ShowView, type);
        }

        /// <summary>
        /// The input message is not read; the items come from ValuePack, and without data the
        /// notice stays off.
        /// </summary>
        public void SetNoticeMessage(INoticeMessage inputMessage)
        {
            if (ValuePack.Instance.HasData())
            {
                _valuePackItems = ValuePack.Instance.ValuePackItems;
                _valuePackItemViewControllerPool = new ViewControllerPool<ValuePackItemViewController>(this);
                _showNotice = true;
            }
        }

        /// <summary>
        /// Shows the processing view before starting the purchase; each of the three callbacks
        /// dismisses it.
        /// </summary>
        public void BuyValuePack()
        {
            ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            trackData.Action = "BuyClicked";
            trackData.Channel = "HUDDirectIAP";
            trackData.ViewName = "ValuePackViewController";
            trackData.IsFunnelStart = false;
            trackData.PackageName = ValuePack.Instance.Product.Title;
            trackData.PackagesSurfaced = new List<string>(){ValuePack.Instance.Product.ProductId};
            trackData.Send();
            ValuePack.Instance.Product.Purchase(SuccessCallback, ErrorCallback, CancelCallback);
        }

        public void SuccessCallback()
        {
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            trackData.Action = "ResponseReceived";
            trackData.Status = "Success";
            trackData.ViewName = "ValuePackViewController";
            // Revenue is logged only on success, as ValuePack's discounted price.
            trackData.Revenue = ValuePack.Instance.DiscountedPrice;
            trackData.Channel = "HUDDirectIAP";
            trackData.IsFunnelStart = false;
            trackData.PackageName = ValuePack.Instance.Product.Title;
            trackData.PackagesSurfaced = new List<string>(){ValuePack.Instance.Product.ProductId};
            trackData.Send();
            ProcessingViewController.Dismiss();
            // Success shows a confirmation and hides the pack dialog, while error and cancel leave
            // the dialog open.
            MessageViewController messageView = new MessageViewController(AppSharedStrings.ValuePackPurchaseSuccessHeader,
                                                                           AppSharedStrings.ValuePackPurchaseSuccessMessage);
            MessageViewController.Present(messageView, ViewPresentation.Immediate);
            _dialog.Hide();
        }

        public void ErrorCallback(string message)
        {
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            trackData.Action = "ResponseReceived";
            trackData.Status = "Failed";
            trackData.ViewName = "ValuePackViewController";
            trackData.Channel = "HUDDirectIAP";
            trackData.ErrorInfo = message;
            trackData.PackageName = ValuePack.Instance.Product.Title;
            trackData.IsFunnelStart = false;
            trackData.PackagesSurfaced = new List<string>(){ValuePack.Instance.Product.ProductId};
            trackData.Send();
            ProcessingViewController.Dismiss();
            // The store's error text becomes the message body shown to the player.
            MessageViewController messageView = new MessageViewController(AppSharedStrings.FailMessageTitle, message);
            MessageViewController.Present(messageView, ViewPresentation.Immediate);
        }

        public void CancelCallback()
        {
            S8LogIAPTrackData trackData = S8Logger.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");
            trackData.Action = "ResponseReceived";
            trackData.Status = "Canceled";
            trackData.ViewName = "ValuePackViewController";
            trackData.Channel = "HUDDirectIAP";
            trackData.PackageName = ValuePack.Instance.Product.Title;
            trackData.IsFunnelStart = false;
            trackData.PackagesSurfaced = new List<string>(){ValuePack.Instance.Product.ProductId};
            trackData.Send();
            // Cancel only logs the result and closes the processing view, with no message shown.
            ProcessingViewController.Dismiss();
        }
    }
}
