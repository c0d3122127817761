/*
 * Pooled controller for one required item of an order. Present instantiates the item prefab under
 * the parent object; when loading finishes, the view is stored and configured. Refresh does
 * nothing until then, and Dismiss destroys the view so a later Refresh is again a no-op.
 */
using System;
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class OrderBoardRequiredItemViewController : IPoolableViewController
    {
        private GameObject _parentObject;
        private OrderBoardRequiredItemView _view;
        private OrderBoardViewController _rootViewController;

        public OrderBoardRequiredItemViewController(GameObject parentObject, AppOrderRequiredItem orderItem, OrderBoardViewController rootViewController = null)
        {
            _parentObject = parentObject;
            _rootViewController = rootViewController;
            OrderRequiredItem = orderItem;
        }

        public AppOrderRequiredItem OrderRequiredItem { get; set; }

        /// <summary>
        /// True while items are still owed: required 3 and fulfilled 1 leaves 2, so true; fulfilled
        /// 3 or more gives false.
        /// </summary>
        public bool InItemProgress
        {
            get
            {
                var itemsInProgress = OrderRequiredItem.RequiredCount - OrderRequiredItem.FulfilledCount;

                return itemsInProgress > 0;
            }
        }

        public void Present()
        {
            ShowView();
        }

        public void Refresh()
        {
            if (_view != null)
            {
                // Values come from the current OrderRequiredItem, which the pool replaces on reuse
                // before calling Refresh.
                _view.Configure(new OrderBoardRequiredItemViewConfig
                {
                    controller = this,
                    fulfilledQuantity = OrderRequiredItem.FulfilledCount,
                    requiredQuantity = OrderRequiredItem.RequiredCount,
                    recipeImageURL = OrderRequiredItem.Thumbnail
                });
            }
        }

        public void Dismiss()
        {
            if (_view != null)
            {
                UnityEngine.Object.Destroy(_view.gameObject);
                _view = null;
            }
        }

        private void ShowView()
        {
            PrefabLoader.InstantiateOnObject(_parentObject, "OrderBoardRequiredItem", (GameObject obj) =>
            {
                _view = obj.GetComponent<OrderBoardRequiredItemView>();

                Refresh();
            });
        }

        /// <summary>
        /// Without a root controller, which the constructor allows to be null, a press does
        /// nothing.
        /// </summary>
        public void ShowItemInfoSlider()
        {
            if (_rootViewController != null)
            {
                _rootViewController.ShowItemInfoSlider(OrderRequiredItem);
            }
        }
    }
}
