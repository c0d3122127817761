/*
 * Controller for one order board slot that looks up its order by index from the order board
 * manager instead of holding it. It feeds two view-controller pools, one for rewards and one for
 * required items; the view passes in each pool's container just before the refresh. It carries out
 * deliver, gem deliver, speed-up and discard through the manager and returns whether each
 * succeeded, so the view knows whether to animate. It also keeps the delivered rewards for the
 * reward view shown after the deliver animation.
 */
using System.Collections.Generic;
using Belsavel.UI;
using UnityEngine;
using Belsavel.Rewards;
using Belsavel.S8Log;
using Belsavel.Game.OrderBoard;

namespace Belsavel.Game
{
    public class OrderBoardCollectionElementViewController : IViewControllerPoolDelegate<RewardViewController>, IViewControllerPoolDelegate<OrderBoardRequiredItemViewController>
    {
        /// <summary>
        /// Slot index passed to the manager; the collection controller changes it on reuse before
        /// calling ReloadData.
        /// </summary>
        public int Index { get; set; }

        private OrderBoardCollectionElementView _itemView;
        private RectTransform _requirementContainer;
        private RectTransform _rewardContainer;
        private OrderBoardViewController _rootViewController;
        private OrderBoardCollectionViewController _parentViewController;

        private ViewControllerPool<RewardViewController> _rewardViewControllerPool;

        private ViewControllerPool<OrderBoardRequiredItemViewController> _requirementViewControllerPool;

        /// <summary>
        /// Filled by a delivery and read later by ShowRewardView; both lists come from the order
        /// captured before it was completed.
        /// </summary>
        private List<IReward> _deliveredRewards;
        private List<IReward> _deliveredLootRewards;

        /// <summary>
        /// View-detail tags written into purchase tracking data when the player lacks gems for a
        /// partial completion or a speed-up.
        /// </summary>
        private const string kTrackingViewDetailPartial = "OrderBoardPartialOrder";
        private const string kTrackingViewDetailSpeedUp = "OrderBoardSpeedUp";

        /// <summary>
        /// Looked up on every access, so after a delivery or discard it reflects whatever the
        /// manager now holds for this index.
        /// </summary>
        public AppOrderSlot OrderSlot
        {
            get { return Singleton<OrderBoardManager>.Instance.GetOrderSlotForIndex(Index); }
        }

        public OrderBoardCollectionElementViewController(OrderBoardCollectionElementView itemView, int index, OrderBoardCollectionViewController parentViewController, OrderBoardViewController rootViewController)
        {
            _itemView = itemView;
            Index = index;
            _parentViewController = parentViewController;
            _rootViewController = rootViewController;

            _rewardViewControllerPool = new ViewControllerPool<RewardViewController>(this);
            _requirementViewControllerPool = new ViewControllerPool<OrderBoardRequiredItemViewController>(this);
        }

        /// <summary>
        /// Rewards and requirements are built inside the container most recently passed to
        /// RefreshRewards or RefreshRequirements.
        /// </summary>
        RewardViewController IViewControllerPoolDelegate<RewardViewController>.MakePoolableViewController(int index)
        {
            return new RewardViewController(_rewardContainer.gameObject, "OrderBoardRewardView", OrderSlot.Rewards[index]);
        }

        void IViewControllerPoolDelegate<RewardViewController>.RefreshPoolableViewController(RewardViewController controller, int index)
        {
            controller.Reward = OrderSlot.Rewards[index];
            controller.Refresh();
        }

        /// <summary>
        /// Pool size follows the current slot's reward count; the pool index maps straight to the
        /// reward list.
        /// </summary>
        int IViewControllerPoolDelegate<RewardViewController>.PoolCount
        {
            get { return OrderSlot.Rewards.Count; }
        }

        OrderBoardRequiredItemViewController IViewControllerPoolDelegate<OrderBoardRequiredItemViewController>.MakePoolableViewController(int index)
        {
            return new OrderBoardRequiredItemViewController(_requirementContainer.gameObject, OrderSlot.ItemRequirements[index], _rootViewController);
        }

        void IViewControllerPoolDelegate<OrderBoardRequiredItemViewController>.RefreshPoolableViewController(OrderBoardRequiredItemViewController controller, int index)
        {
            controller.OrderRequiredItem = OrderSlot.ItemRequirements[index];
            controller.Refresh();
        }

        int IViewControllerPoolDelegate<OrderBoardRequiredItemViewController>.PoolCount
        {
            get { return OrderSlot.ItemRequirements.Count; }
        }

        public bool IsOrderSlotNull
        {
            get
            {
                return OrderSlot == null;
            }
        }

        /// <summary>
        /// Any cooldown above zero counts; the slot is read without a null check, so
        /// IsOrderSlotNull is tested first.
        /// </summary>
        public bool IsSlotInCooldown
        {
            get
            {
                return OrderSlot.Cooldown > 0;
            }
        }

        public static void Present(OrderBoardCollectionElementViewController controller)
        {
            controller.ShowView();
        }
        private void ShowView()
        {
            ReloadData();
        }

        /// <summary>
        /// Reconfigures the view, which picks its state from the current slot; also used when the
        /// element is reused for another index.
        /// </summary>
        public void ReloadData()
        {
            _itemView.Configure(new OrderBoardCollectionElementViewConfig
            {
                controller = this,
                animationStateChangedCallback = OnElementAnimationStateChanged
            });
        }

        /// <summary>
        /// The container is stored before refreshing because the pool's make calls place new item
        /// views in it.
        /// </summary>
        public void RefreshRequirements(RectTransform requirementContainer)
        {
            _requirementContainer = requirementContainer;
            _requirementViewControllerPool.Refresh();
        }

        public void RefreshRewards(RectTransform rewardContainer)
        {
            _rewardContainer = rewardContainer;
            _rewardViewControllerPool.Refresh();
        }

        public void OnElementAnimationStateChanged(bool isAnimating)
        {
            this._parentViewController.OnElementAnimationStateChanged(isAnimating);
        }

        /// <summary>
        /// The order is captured before CompleteSlot, so the recorded rewards belong to the
        /// delivered order; they are recorded whatever CompleteSlot returns.
        /// </summary>
        public bool DeliverOrder()
        {
            var order = OrderSlot;

            var fulfilled = Singleton<OrderBoardManager>.Instance.CompleteSlot(OrderSlot.Id);

            _deliveredRewards = order.Rewards;
            _deliveredLootRewards = order.LootRewards;

            return fulfilled;
        }

        /// <summary>
        /// Pays gems to complete a partly filled order. On failure it asks the manager how many
        /// gems are missing, tags the purchase tracking data when the logger has it, shows the
        /// not-enough-gems view and returns false without recording rewards.
        /// </summary>
        public bool DeliverGemOrder()
        {
            var order = OrderSlot;

            var fulfilled = Singleton<OrderBoardManager>.Instance.PartialCompleteSlot(OrderSlot.Id);

            if(!fulfilled)
            {
                var gemsNeeded = Singleton<OrderBoardManager>.Instance.PartialCompleteSlotCurrencyMissing(OrderSlot.Id);

                var trackData = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");

                if(trackData != null)
                {
                    trackData.ViewDetail = kTrackingViewDetailPartial;
                    trackData.TargetItemId = OrderSlot.Id;
                }

                NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(gemsNeeded, trackData), Belsavel.UI.ViewPresentation.Immediate);

                return false;
            }

            _deliveredRewards = order.Rewards;
            _deliveredLootRewards = order.LootRewards;

            return true;
        }

        /// <summary>
        /// Same failure path as DeliverGemOrder but with the speed-up tag; success records nothing,
        /// since the view goes straight to RefreshComplete.
        /// </summary>
        public bool SpeedUpOrder()
        {
            var fulfilled = Singleton<OrderBoardManager>.Instance.SpeedUpSlot(OrderSlot.Id);

            if(!fulfilled)
            {
                var gemsNeeded = Singleton<OrderBoardManager>.Instance.SpeedUpSlotCurrencyMissing(OrderSlot.Id);

                var trackData = Singleton<S8Logger>.Instance.GetTrackDataWithCategory<S8LogIAPTrackData>("com.belsavel.prod.iapv2");

                if(trackData != null)
                {
                    trackData.ViewDetail = kTrackingViewDetailSpeedUp;
                    trackData.TargetItemId = OrderSlot.Id;
                }

                NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(gemsNeeded, trackData), Belsavel.UI.ViewPresentation.Immediate);

                return false;
            }

            return true;
        }

        /// <summary>
        /// The discard is sent to the manager first; a missing item view then makes the result
        /// false even when the discard went through.
        /// </summary>
        public bool DiscardOrder()
        {
            bool success = Singleton<OrderBoardManager>.Instance.DiscardSlot(OrderSlot.Id);

            if (_itemView == null)
            {
                return false;
            }

            return success;
        }

        /// <summary>
        /// Uses the rewards recorded by the latest DeliverOrder or successful DeliverGemOrder.
        /// </summary>
        public void ShowRewardView(System.Action rewardClaimedDelegate)
        {
            OrderBoardRewardViewController controller = new OrderBoardRewardViewController(rewardClaimedDelegate, _deliveredRewards, _deliveredLootRewards);

            OrderBoardRewardViewController.Present(controller, ViewPresentation.Immediate);
        }

        /// <summary>
        /// The confirm view receives the current slot and the delegate, which the element view uses
        /// to perform the discard.
        /// </summary>
        public void ShowDeleteConfirmView(System.Action deleteConfirmDelegate)
        {
            OrderBoardDeleteConfirmViewController controller = new OrderBoardDeleteConfirmViewController(deleteConfirmDelegate, OrderSlot);

            OrderBoardDeleteConfirmViewController.Present(controller, ViewPresentation.Immediate);
        }
    }
}
