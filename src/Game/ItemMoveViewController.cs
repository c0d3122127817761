/*
 * Controls the on-screen panel used while moving an editable item on the board, offering rotate,
 * buy and cancel and following the item's transform. Present queues ShowView with the presentation
 * manager. ShowView reuses or creates the view, configures it, attaches a follow component and
 * subscribes to view events, and OnViewDismiss undoes these steps. BuyTapped places the item from
 * storage or by purchase, and opens a not-enough-currency view when the user cannot afford it. A
 * confirmed purchase commits the item's position and ends the current game mode.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
    public class ItemMoveViewController : Belsavel.UI.IViewEventSubscriber, Belsavel.UI.IViewDismissSubscriber
    {
        const string kTrackingViewDetail = "GemItems";
        const string kFloatingTextImagePrefab = "FloatingTextPurchased";

        /// <summary>
        /// Set in ShowView's callback and cleared in OnViewDismiss; Dismiss does nothing while it
        /// is null.
        /// </summary>
        Belsavel.UI.ReusableView _reusableView;
        /// <summary>
        /// Reset to false each time the view is shown, and set only by HandlePurchaseConfirmed.
        /// </summary>
        bool _isBought;

        ItemMoveView _itemMoveView;
        CellBoard.IEditableItem _item;

        public ItemMoveViewController(CellBoard.IEditableItem inItem)
        {
            _item = inItem;
        }

        public void Present(Belsavel.UI.ViewPresentation type)
        {
            Belsavel.UI.ViewPresentationManager.Instance.Push(ShowView, type, 0f);
        }

        void ShowView()
        {
            Belsavel.UI.ViewManagerRegistry.MainViewManager.ReuseOrCreate<Belsavel.UI.ReusableView>("ItemMoveView", reusableView => {
                _reusableView = reusableView;
                _isBought = false;

                _itemMoveView = reusableView.GetComponent<ItemMoveView>();
                _itemMoveView.Configure(this);
                _itemMoveView.BuyEnabled(IsBuyEnabled());
                _itemMoveView.VerifyEnabled();
                // Adds a new FollowTransformUIObject on every show; OnViewDismiss removes it
                // again, so a reused view does not pile them up.
                SetToFollow(_item.ObjectTransform);

                _reusableView.SubscribeToViewEvents(this);
        
                _reusableView.Show();
            });
        }

        public void SetActive(bool active)
        {
            if (_itemMoveView != null)
                _itemMoveView.SetActive(active);
        }


        public void Dismiss()
        {
            if (_reusableView != null)
                _reusableView.Hide();
        }
        
        /// <summary>
        /// The component must implement IEditableItem, or the cast throws InvalidCastException.
        /// </summary>
        public void Configure(MonoBehaviour data)
        {
            _item = (CellBoard.IEditableItem)data;
        }
        
        
        public void OnViewDismiss(GameObject view)
        {
            // Drops ShowView from the presentation queue in case it has not run yet, then
            // unsubscribes; this expects _reusableView to have been set by ShowView.
            Belsavel.UI.ViewPresentationManager.Instance.Remove(ShowView);
            _reusableView.UnsubscribeToViewEvents(this);
            _reusableView = null;
            if (view != null)
                view.gameObject.RemoveComponent<UI.FollowTransformUIObject>();
        }

        #region configure view logic
        public bool IsWallItem()
        {
            // Wall, wall decoration and door items all count as wall items.
            var message = AppItemMessage.LoadById(_item.ItemId);
            if ( message.IsWall || message.IsWallDeco || message.IsDoor)
            {
                return true;
            }
            return false;
        }
        public bool IsRotateEnabled()
        {
            return _item.CanRotateEditableItem();
        }
        
        public bool IsBuyEnabled()
        {
            return _item.IsItemPlacementValid();
        }
        #endregion
    
        #region view actions
        public void BuyEnabled(bool isEnabled)
        {
            _itemMoveView.BuyEnabled(isEnabled);
        }
        public bool IsBought()
        {
            return _isBought;
        }
        
        public void SetToFollow(Transform targetTransform)
        {
            var followComp = _itemMoveView.gameObject.AddComponent<UI.FollowTransformUIObject>();
            followComp.TargetTransform = targetTransform;
        }
        
        public void BuyTapped()
        {
            // Retry handed to the not-enough-coins view: if placement then succeeds, it shows the
            // cost feedback and confirms the purchase.
            var buyItemAction = new System.Action(() => {
                if(_item.AddItem())
                {
                    DisplayFeedback();
                    HandlePurchaseConfirmed();
                }
            });
            
            //Previously unplaced item
            if(CellBoard.BoardStorageManager.Instance.HasItem(_item.ItemId) && _item.AddItem())
            {
                // A stored item is placed without showing any cost feedback.
                HandlePurchaseConfirmed();
                return;
            }
            // Reached when the item is not in storage or placing it from storage failed; a
            // successful AddItem here is treated as a new purchase, so the cost is shown.
            if(_item.AddItem())
            {
                //Newly purchased item
                DisplayFeedback();
                HandlePurchaseConfirmed();
                return;
            }

            //Items not purchased
            var list = AppItemList.Instance;
            // An item id missing from the catalogue ends the tap with no feedback.
            if (!list.ContainsKey(_item.ItemId))
                return;
            var itemMessage = list[_item.ItemId];

            // Favor-point items are priced in gems; every other currency type is checked against
            // the cash cost. If the user can afford the price but AddItem failed above, neither
            // branch does anything.
            if (itemMessage.GetCurrencyType() == Currency.CurrencyManager.CurrencyType.FAVORPOINTS)
            {
                if (!Currency.CurrencyManager.Instance.CheckIfUserCanAfford(itemMessage.CellBoardItem.favorCost, Currency.CurrencyManager.CurrencyType.FAVORPOINTS))
                {
                    int gemsMissing = Currency.CurrencyManager.Instance.CurrencyMissing(itemMessage.CellBoardItem.favorCost, Currency.CurrencyManager.CurrencyType.FAVORPOINTS);
                    var trackData = S8Log.S8Logger.Instance.GetTrackDataWithCategory<S8Log.S8LogIAPTrackData>("com.belsavel.prod.iapv2");
                    // The gem view opens even when no tracking data exists for the category, just
                    // without the item details.
                    if (trackData != null)
                    {
                        trackData.ViewDetail = kTrackingViewDetail;
                        trackData.TargetItemId = _item.ItemId;
                    }
                    NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(gemsMissing, trackData), Belsavel.UI.ViewPresentation.Immediate);
                }
            }
            else
            {
                // Unlike the gem path, the coin view receives buyItemAction, so it can retry
                // placement after the shortfall is covered.
                if (!Currency.CurrencyManager.Instance.CheckIfUserCanAfford(itemMessage.CellBoardItem.cost, Currency.CurrencyManager.CurrencyType.CASH))
                {
                    int cashMissing = Currency.CurrencyManager.Instance.CurrencyMissing(itemMessage.CellBoardItem.cost, Currency.CurrencyManager.CurrencyType.CASH);
                    NotEnoughCoinsViewController.Present(new NotEnoughCoinsViewController(cashMissing, buyItemAction), Belsavel.UI.ViewPresentation.Immediate);
                }
            }
        }

        void DisplayFeedback()
        {
            // Indexes the catalogue without a key check, so the item id must be present; it shows
            // favorCost with the gem icon or cost with the coin icon at the view's position.
            var itemMessage = AppItemList.Instance[_item.ItemId];
            if (itemMessage.GetCurrencyType() == Currency.CurrencyManager.CurrencyType.FAVORPOINTS)
            {
                ShowItemPurchasedMessage(_itemMoveView.transform.position, itemMessage.CellBoardItem.favorCost.ToString(), "icon_gem_small.png");
            }
            else
            {
                ShowItemPurchasedMessage(_itemMoveView.transform.position, itemMessage.CellBoardItem.cost.ToString(), "icon_coin_small.png");
            }
        }
        
        public void RotateTapped()
        {
            _item.RotateEditableItem();
        }

        public void HandleRotateComplete()
        {
            // After a rotation, the view re-checks which of its buttons are enabled.
            _itemMoveView.VerifyEnabled();
        }

        public void CancelTapped()
        {
            // Ends the mode without committing the item's position, unlike
            // HandlePurchaseConfirmed.
            GameModes.GameModeManager.Instance.DisableCurrentGameMode();
        }

        void HandlePurchaseConfirmed()
        {
            // The flag is set before the mode is disabled, so IsBought already reads true while
            // the mode shuts down.
            _isBought = true;
            _item.CommitPosition();
            GameModes.GameModeManager.Instance.DisableCurrentGameMode();
        }

        void ShowItemPurchasedMessage(Vector3 pos, string cost, string currencyImage)
        {
            // Floats the cost text with the currency icon, using the FloatingTextPurchased prefab.
            UI.UISpaceFloatingTextViewController.Present(new UI.UISpaceFloatingTextViewController(kFloatingTextImagePrefab, pos, cost, currencyImage));
        }
        #endregion
    }
}
