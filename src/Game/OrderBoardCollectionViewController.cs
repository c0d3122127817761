/*
 * Data provider and element callback subscriber for the order board's collection view. Each
 * element view gets one slot controller the first time it is set up. That controller is kept in a
 * dictionary for this controller's lifetime and reused with an updated index afterwards.
 * Animation-state changes from any slot are relayed both to the root board controller and to the
 * collection view.
 */
using System;
using System.Collections.Generic;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Game.OrderBoard;
using UnityEngine;

namespace Belsavel.Game
{
    public class OrderBoardCollectionViewController : ICollectionElementDataProvider<int>, ICollectionElementCallbackSubscriber, ICollectionViewDataProvider
    {
        private OrderBoardCollectionView _collectionView;
        private OrderBoardViewController _parentViewController;

        private Dictionary<OrderBoardCollectionElementView, OrderBoardCollectionElementViewController> _itemViewControllers = new Dictionary<OrderBoardCollectionElementView, OrderBoardCollectionElementViewController>();

        public OrderBoardCollectionViewController (OrderBoardCollectionView collectionView, OrderBoardViewController parentViewController)
        {
            _collectionView = collectionView;
            _parentViewController = parentViewController;
        }

        public static void Present(OrderBoardCollectionViewController controller)
        {
            controller.ShowView();
        }

        private void ShowView()
        {
            _collectionView.Configure(this);
        }

        #region ICollectionViewDataProvider implementation

        /// <summary>
        /// Slot count plus one locked tile when a next unlock level exists. With 3 slots and a next
        /// unlock at level 10 there are 4 elements; with no further unlock (0) there are 3. When
        /// the extra tile's index has no order slot, its view shows the locked state.
        /// </summary>
        public int GetElementsCount()
        {
			// Unlock tile for next level
			var nextUnlockLevel = Singleton<OrderSlotSchedule>.Instance.GetNextUnlockLevel(Singleton<UserInfo>.Instance.Level);
			var lockedTile = (nextUnlockLevel == 0) ? 0 : 1;

            return Singleton<OrderBoardManager>.Instance.GetSlotCount() + lockedTile;
        }
		
        public string GetElementName(int index)
        {
            return "OrderBoardCell";
        }

        public string GetStandinName(int index)
        {
            return "----------";
        }

        /// <summary>
        /// Every cell is a fixed 360 by 510, with no flexible growth.
        /// </summary>
        public Belsavel.UI.Size GetElementSize(int index)
        {
            return new global::Belsavel.UI.Size(360, 510);
        }

        public Belsavel.UI.Size GetElementMinSize(int index)
        {
            return new global::Belsavel.UI.Size(360, 510);
        }

        public int GetElementFlexibleWidth(int index)
        {
            return 0;
        }

        public int GetElementFlexibleHeight(int index)
        {
            return 0;
        }


        /// <summary>
        /// Reusing the controller keeps its pools and view; a new controller is presented once,
        /// which configures the view through ReloadData.
        /// </summary>
        public void OnSetupElement(ICollectionViewElement element)
        {
            OrderBoardCollectionElementView elementView = element as OrderBoardCollectionElementView;

			int elementData = GetElementData(element.Index);

            if (_itemViewControllers.ContainsKey(elementView))
            {
				_itemViewControllers[elementView].Index = elementData;
				_itemViewControllers[elementView].ReloadData();
            }
            else
            {
                OrderBoardCollectionElementViewController elementController = new OrderBoardCollectionElementViewController(elementView, elementData, this, _parentViewController);
                OrderBoardCollectionElementViewController.Present(elementController);
                _itemViewControllers[elementView] = elementController;
            }
        }

        public void OnCleanupElement(ICollectionViewElement element)
        {
            // Do nothing here because our cells exist for the life of this controller.
        }
			
		public void OnElementAnimationStateChanged(bool isAnimating)
		{
            _parentViewController.OnElementAnimationStateChanged(isAnimating);
            _collectionView.OnElementAnimationStateChanged(isAnimating);
		}

   		/// <summary>
   		/// Identity mapping: element index 0 shows slot index 0, and so on.
   		/// </summary>
   		public int GetElementData(int index)
		{
			return index;
		}

        #endregion

    }
}
