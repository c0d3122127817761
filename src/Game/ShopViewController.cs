/*
 * Runs the shop slider: Present queues ShowView with the presentation manager, and ShowView reuses
 * or creates the "ShopSlider" view, hooks game-mode, board, camera and message listeners, and
 * shows it. Category taps swap the item list and mark the old category's items seen. Item taps
 * create the item for editing or enter ground or wall edit mode. The flags _inGameEditMode,
 * _reentering, _hiding and _exitingEditModeFromCategoryTap are shared by the mode callbacks so the
 * view switches between its edit and idle looks at the right moments. Showing enables
 * BoardDesignMode, hiding enables LocalBoardMode, and dismissing removes listeners and releases
 * the view.
 */
using System.Collections.Generic;
using Belsavel.CameraTools;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.GameModes;
using Belsavel.UI;
using Belsavel.Actions;
using Belsavel.Events;
using UnityEngine;

namespace Belsavel.Game
{
    public class ShopViewController :
            IGameModeListener, 
            IGameModeListener<EditableItemEditMode>,
            IViewEventSubscriber, 
            IViewShowBeginSubscriber, 
            IViewHideBeginSubscriber,
            IViewDismissSubscriber
    {
        /// <summary>
        /// Index 0 is the default selection, and MarkSeenItems never marks its items seen.
        /// </summary>
        private const int kFeaturedCategoryIndex = 0;
        
        /// <summary>
        /// Item count from the last SortedShopItemList read; RefreshItemElement compares against it
        /// to spot items added or removed.
        /// </summary>
        private int _sortedShopItemListCachedCount;
        private ReusableView _reusableView;
        private ShopItemCollectionViewController _shopItemCollectionViewController;
        private ShopCategoryCollectionViewController _shopCategoryCollectionViewController;
        private ShopView _shopView;
        private int _selectedCategoryIndex;
        private int _initialItemIndex;
        private bool _reentering;
        /// <summary>
        /// True from hide begin until the next show begin; the edit-mode leave handlers skip their
        /// highlight and refresh while it is set.
        /// </summary>
        private bool _hiding;
        private bool _inGameEditMode;
        /// <summary>
        /// Set just before a category tap disables edit mode, and cleared by the leave handlers
        /// after they read it.
        /// </summary>
        private bool _exitingEditModeFromCategoryTap;
        
        /// <summary>
        /// Copied once at construction and handed to the category collection view controller.
        /// </summary>
        private List<AppCategorySlotMessage> _categoryList = 
            new List<AppCategorySlotMessage>(AppCategorySlotList.Instance.AppCategorySlots);

        /// <summary>
        /// Defaults open the featured category at its first item without the highlight arrow.
        /// </summary>
        public ShopViewController(int selectedCategoryIndex = kFeaturedCategoryIndex, int initialItemIndex = 0, bool showHighlightArrow = false)
        {
            _selectedCategoryIndex = selectedCategoryIndex;
            _initialItemIndex = initialItemIndex;
            ShowHighlightArrow = showHighlightArrow;
        }

        public delegate void NewItemsInCategoryCallback(int categoryId, int newItemsSeen);

        /// <summary>
        /// Raised by MarkSeenItems with the category index and how many items stopped being new;
        /// the empty default delegate lets it be raised with no subscribers.
        /// </summary>
        public static event NewItemsInCategoryCallback NewItemsInStoreMarkedSeen = delegate {};
        
        private List<AppItemMessage> ShopItemList
        {
            get
            {              
                if (_selectedCategoryIndex >= 0)
                {
                    return AppCategorySlotList.Instance.GetShopItemsForCategorySlot(_selectedCategoryIndex);
                }
                return new List<AppItemMessage>();
            }
        }
        /// <summary>
        /// Each read also overwrites _sortedShopItemListCachedCount, setting it to 0 for a negative
        /// index.
        /// </summary>
        private List<AppItemMessage> SortedShopItemList
        {
            get
            {
                if (_selectedCategoryIndex >= 0)
                {
                    // we need to cache the count of this call for RefreshItemElement for when it gets called by
                    // blocks being added or removed from the board
                    var result = AppCategorySlotList.Instance.GetSortedShopItemsForCategorySlot(_selectedCategoryIndex);
                    _sortedShopItemListCachedCount = result.Count;
                    return result;
                }
                _sortedShopItemListCachedCount = 0;
                return new List<AppItemMessage>();
            }
        }

        public bool IsSubscribed
        {
            get;
            set;
        }

        public int SelectedCategoryIndex
        {
            get
            {
                return _selectedCategoryIndex;
            }
        }

        public int InitialItemIndex
        {
            get
            {
                return _initialItemIndex;
            }
        }

        public bool ShowHighlightArrow
        {
            get;
            set;
        }

        /// <summary>
        /// Nothing is shown here; ShowView is queued, and OnViewDismiss later removes it from the
        /// same manager.
        /// </summary>
        public static void Present(ShopViewController controller, ViewPresentation type)
        {
            ViewPresentationManager.Instance.Push(controller.ShowView, type);
        }

        private void ShowView()
        {
            ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>("ShopSlider", reusableView =>
            {
                // SETUP LISTENERS
                AddListeners();
                
                _reusableView = reusableView;
                _shopView = _reusableView.GetComponent<ShopView>();
                _shopView.Configure(this);
                _reentering = false;
                _reusableView.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                // Routes show, hide and dismiss events to this controller's subscriber methods.
                _reusableView.SubscribeToViewEvents(this);
                _reusableView.Show();
            });            
        }

        /// <summary>
        /// The ground and wall will-leave handlers are not hooked here; each enter handler hooks
        /// its own.
        /// </summary>
        private void AddListeners()
        {
            // Game mode listeners
            EditableItemEditMode.AddListener(this);
            GroundEditMode.OnGroundEditModeEntered += BeginViewEditGround;
            WallEditMode.OnWallEditModeEntered += BeginViewEditWall;
            
            // Board update listeners
            BoardManager.OnCellAddedToBoard += RefreshItemElement;
            BoardManager.OnCellRemovedFromBoard += RefreshItemElement;
            BoardWallFeature.OnWallDecoAddedToBoard += RefreshItemElement;
            BoardWallFeature.OnWallDecoRemovedFromBoard += RefreshItemElement;
            
            // Camera movement listeners
            CameraController.OnCameraMoveStarted += BeginCameraMove;
            CameraController.OnCameraMoveEnded += EndCameraMove;
            
            // Messages
            Messenger.AddListener(Messenger.MessageType.CellReenterEditMode, HandleReenterEdit);
        }

        /// <summary>
        /// Also unhooks the will-leave handlers; in C# removing a handler that was never added does
        /// nothing.
        /// </summary>
        private void RemoveListeners()
        {               
            // Game mode listeners
            EditableItemEditMode.RemoveListener(this);
            GroundEditMode.OnGroundEditModeEntered -= BeginViewEditGround;
            GroundEditMode.OnGroundEditModeWillLeave -= GroundEditModeWillLeave;
            WallEditMode.OnWallEditModeEntered -= BeginViewEditWall;
            WallEditMode.OnWallEditModeWillLeave -= WallEditModeWillLeave;
                        
            // Board update listeners
            BoardManager.OnCellAddedToBoard -= RefreshItemElement;
            BoardManager.OnCellRemovedFromBoard -= RefreshItemElement;
            BoardWallFeature.OnWallDecoAddedToBoard -= RefreshItemElement;
            BoardWallFeature.OnWallDecoRemovedFromBoard -= RefreshItemElement;
            
            // Camera movement listeners
            CameraController.OnCameraMoveStarted -= BeginCameraMove;
            CameraController.OnCameraMoveEnded -= EndCameraMove;
            
            // Messages
            Messenger.RemoveListener(Messenger.MessageType.CellReenterEditMode, HandleReenterEdit);
        }

        /// <summary>
        /// The cached count is read before SortedShopItemList because that getter overwrites it. If
        /// the count changed, say from 12 to 13 after a block was added, the whole list is
        /// reloaded; otherwise only the element for this item id is refreshed. Needs
        /// PresentItemCollectionViewController to have run first.
        /// </summary>
        private void RefreshItemElement(IEditableItem editableItem)
        {
            var currentCount = _sortedShopItemListCachedCount;
            var list = SortedShopItemList;
            if (list.Count != currentCount)
            {
                _shopItemCollectionViewController.RefreshShopItemList(list);
            }
            else
            {
                _shopItemCollectionViewController.RefreshElementWithItemId(editableItem.ItemId);
            }
        }

        public void CloseSlider()
        {
            if (_reusableView != null)
                _reusableView.Hide();
        }

        public void PresentCategoryCollectionViewController(ShopCategoryCollectionView categoryCollectionView)
        {
            _shopCategoryCollectionViewController = new ShopCategoryCollectionViewController(categoryCollectionView, _categoryList, this);
            _shopCategoryCollectionViewController.ReloadData();
        }
        
        public void PresentItemCollectionViewController(ShopItemCollectionView itemCollectionView)
        {            
            _shopItemCollectionViewController = new ShopItemCollectionViewController(itemCollectionView, this);
            _shopItemCollectionViewController.RefreshShopItemList(SortedShopItemList);
        }

        /// <summary>
        /// Items come from the currently selected category, and both callers pass that same index.
        /// An item counts only if it was new before MarkSeen and is no longer new after it; with
        /// five visible items of which two were new, the event reports 2. No event fires when
        /// nothing changed.
        /// </summary>
        private void MarkSeenItems(int categoryIndex)
        {
            if(categoryIndex == kFeaturedCategoryIndex) return;            
            var changedValueCount = 0;
            foreach(AppItemMessage item in ShopItemList)
            {
                if (item.IsVisibleInStore())
                {
                    var wasNew = item.IsNewInStore;
                    SeenFlagManager.MarkSeen(item.BaseItem.itemId.ToString(), SeenFlagType.Item);
                    if (wasNew && !item.IsNewInStore)
                    {
                        changedValueCount ++;
                    }
                }
            }
            
            if(changedValueCount > 0)
            {
                NewItemsInStoreMarkedSeen(categoryIndex, changedValueCount);
            }
        }
        
        public void OnCategoryTapped(int categoryIndex)
        {
            // Seen-marking and the item-index reset happen only on a real change of category, and
            // before the index is replaced.
            if (_selectedCategoryIndex != categoryIndex)
            {                
                MarkSeenItems(_selectedCategoryIndex);
                _initialItemIndex = 0;
            }
            ShowHighlightArrow = false;

            _selectedCategoryIndex = categoryIndex;
            _shopItemCollectionViewController.RefreshShopItemList(SortedShopItemList);

            // The flag is set before disabling so the will-leave handlers skip the highlight arrow
            // and their own list refresh.
            if (_inGameEditMode)
            {
                 _exitingEditModeFromCategoryTap = true;
                 GameModeManager.Instance.DisableCurrentGameMode();
            }
        }
        
        /// <summary>
        /// Remembers the item's position in the category, then acts by item kind, each only if the
        /// matching edit mode is not already active. Wall decorations and ordinary items are
        /// created first; their callbacks enable EditableItemEditMode with the new object's
        /// listener components and center the camera on it.
        /// </summary>
        public void OnItemTapped(int itemId)
        {
            var item = AppItemMessage.LoadById(itemId);
            _initialItemIndex = AppCategorySlotList.Instance.GetItemIndex(_selectedCategoryIndex, itemId);
                        
            if (item.IsGround)
            {
                if (!GameMode.IsActive(typeof(GroundEditMode)))
                    BoardCellFactory.Instance.EnterGroundEditModeWithId(itemId);
            }
            else if (item.IsWall)
            {
                if (!GameMode.IsActive(typeof(WallEditMode)))
                    EventManager.BroadcastEvent(new EnterWallEditModeEvent(itemId));
            }
            else if (item.IsWallDeco)
            {
                if (!GameMode.IsActive(typeof(EditableItemEditMode)))
                {                                        
                    EventManager.BroadcastEvent(new InstantiateWallDecoItemEvent(itemId,
                        delegate(WallDecoBlock decoBlock) {
                            var gameModeListeners = decoBlock.GetComponents<IGameModeListener<EditableItemEditMode>>();
                            GameModeManager.Instance.EnableGameMode<EditableItemEditMode>(gameModeListeners);
                            var centerAction = new GameActionCenterCameraOnTransform(decoBlock.transform);
                            centerAction.Execute();
                        }));
                }
            }
            else if (!GameMode.IsActive(typeof(EditableItemEditMode))
                     && BoardCellFactory.Instance != null)
            {
                // Ordinary items are created off the board and need a BoardCellFactory instance.
                BoardCellFactory.Instance.CreateOffBoardCell(itemId, delegate (Cell cell) {
                    var gameModeListeners = cell.GetComponents<IGameModeListener<EditableItemEditMode>>();
                    GameModeManager.Instance.EnableGameMode<EditableItemEditMode>(gameModeListeners);

                    var centerAction = new GameActionCenterCameraOnTransform(cell.transform);
                    centerAction.Execute();
                });
            }
        }

        public void WillEnterGameMode()
        {
            // Do nothing
        }

        /// <summary>
        /// Entering EditableItemEditMode switches the view to edit and ends any pending reenter.
        /// </summary>
        public void DidEnterGameMode()
        {                        
            _shopView.DoViewEdit();
            _inGameEditMode = true;
            _reentering = false;
        }

        public void WillReenterGameMode()
        {
            // Do nothing
        }

        public void DidReenterGameMode()
        {
            // Do nothing
        }

        public void WillLeaveGameMode()
        {
            // During a reenter the view keeps its edit look and the flags are left as they are.
            if (_reentering) return;
            
            _shopView.DoViewIdle();
            _inGameEditMode = false;
            _exitingEditModeFromCategoryTap = false;
        }

        public void DidLeaveGameMode()
        {
            // Do nothing
        }

        /// <summary>
        /// Marks a reenter in progress; DidEnterGameMode clears _reentering again.
        /// </summary>
        private void HandleReenterEdit()
        {            
            _inGameEditMode = true;
            _reentering = true;
        }

        /// <summary>
        /// Hooks the leave handler on every entry; the handler unhooks itself, so each entry gets
        /// one leave call.
        /// </summary>
        private void BeginViewEditGround()
        {
            GroundEditMode.OnGroundEditModeWillLeave += GroundEditModeWillLeave;
            _shopView.DoViewEdit();            
            _inGameEditMode = true;
        }

        private void GroundEditModeWillLeave()
        {
            GroundEditMode.OnGroundEditModeWillLeave -= GroundEditModeWillLeave;
            _shopView.DoViewIdle();
            // This check is needed to cover the fact that if the user taps on a category, it will exit the edit mode, but
            // we don't want to show the highlight nor expired items.
            if (!_exitingEditModeFromCategoryTap && !_hiding)
            {
                ShowHighlightArrow = true;
                _shopItemCollectionViewController.RefreshShopItemList(SortedShopItemList);
            }
            _inGameEditMode = false;
            _exitingEditModeFromCategoryTap = false;
        }

        /// <summary>
        /// Wall counterpart of BeginViewEditGround, with the same self-unhooking leave handler.
        /// </summary>
        private void BeginViewEditWall()
        {
            WallEditMode.OnWallEditModeWillLeave += WallEditModeWillLeave;
            _shopView.DoViewEdit();            
            _inGameEditMode = true;
        }

        private void WallEditModeWillLeave()
        {
            WallEditMode.OnWallEditModeWillLeave -= WallEditModeWillLeave;
            _shopView.DoViewIdle();
            // This check is needed to cover the fact that if the user taps on a category, it will exit the edit mode, but
            // we don't want to show the highlight nor expired items.
            if (!_exitingEditModeFromCategoryTap && !_hiding)
            {
                ShowHighlightArrow = true;
                _shopItemCollectionViewController.RefreshShopItemList(SortedShopItemList);
            }
            _inGameEditMode = false;
            _exitingEditModeFromCategoryTap = false;
        }

        /// <summary>
        /// Camera moves give the view its edit look only outside edit modes, and it returns to idle
        /// when the move ends.
        /// </summary>
        private void BeginCameraMove()
        {
            if (!_inGameEditMode)
                _shopView.DoViewEdit();
        }

        private void EndCameraMove()
        {
            if (!_inGameEditMode)
                _shopView.DoViewIdle();
        }

        /// <summary>
        /// Keeps an already active EditableItemEditMode and only records BoardDesignMode as the
        /// previous mode; otherwise switches straight to BoardDesignMode. The currency HUD pushed
        /// here is removed in OnViewHideBegin.
        /// </summary>
        public void OnViewShowBegin(GameObject view)
        {
            _hiding = false;
            
            if (GameMode.IsActive<EditableItemEditMode>())
            {
                _shopView.DoViewEdit();
                _inGameEditMode = true;
                
                // SetPreviousGameMode to board design mode when we navigate into the shop so that in 
                // the event that we are in edit mode and client state switches to where we should be
                // kicked back to normal play, we go to board design mode
                GameModeManager.Instance.SetPreviousGameMode<BoardDesignMode>();
            }
            else
            {
                GameModeManager.Instance.EnableGameMode<BoardDesignMode>();
            }
            
            HUDStack.Instance.Push(HUDStack.State.Currency);
        }
        
        /// <summary>
        /// Leaving the shop returns the board to LocalBoardMode and marks the open category's items
        /// seen.
        /// </summary>
        public void OnViewHideBegin(GameObject view)
        {
            _hiding = true;
            ShowHighlightArrow = false;   
            GameModeManager.Instance.EnableGameMode<LocalBoardMode>();
            MarkSeenItems(_selectedCategoryIndex);
            // Try to remove any status views that were pushed on to the currency HUD (like the drop caps
            // pity error from trying to buy a color bundle from free spins)
            HUDStack.Instance.Remove(HUDStack.State.Currency);
        }
        
        /// <summary>
        /// Tears down what ShowView and the present methods set up; afterwards _reusableView is
        /// null, so CloseSlider does nothing.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            ViewPresentationManager.Instance.Remove(ShowView);
            RemoveListeners();
            _shopItemCollectionViewController.Cleanup();
            view.RemoveComponent<AndroidBackDefaultHideBehavior>();
            _reusableView.UnsubscribeToViewEvents(this);
            _reusableView = null;
        }
    }
}
