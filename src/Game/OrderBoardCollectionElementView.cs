/*
 * View for one order board slot that switches among normal, refreshing and locked containers and
 * drives an animator through per-slot animations. Its controller supplies slot data and carries
 * out deliveries, discards and speed-ups. On success the view fires an animator trigger, and the
 * exit callbacks of the Deliver, Delete, RefreshComplete and NewOrder states chain the next step.
 * A delivery runs Deliver, then the reward view, then Refreshing; a discard runs Delete, then
 * Refreshing; a ready slot or a speed-up runs RefreshComplete, then NewOrder, then Normal.
 */
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Game.OrderBoard;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
    /// <summary>
    /// Passed to Configure; the callback receives true when a deliver animation starts and false
    /// when the slot shows normal or refreshing.
    /// </summary>
    public class OrderBoardCollectionElementViewConfig
    {
        public OrderBoardCollectionElementViewController controller;
        public System.Action<bool> animationStateChangedCallback;
    }

    public class OrderBoardCollectionElementView : MonoBehaviour, Core.IConfigurable<OrderBoardCollectionElementViewConfig>, ICollectionViewElement
    {
        /// <summary>
        /// Slot index of this element; only OrderBoardSlotBecameReady events carrying this index
        /// affect the view.
        /// </summary>
        public int Index { get; set; }

        [SerializeField]
        private RectTransform _normalStateContainer;

        [SerializeField]
        private RectTransform _refreshingStateContainer;

        [SerializeField]
        private RectTransform _lockedStateContainer;

        [SerializeField]
        private RectTransform _requirementContainer;

        [SerializeField]
        private RectTransform _rewardContainer;

        [SerializeField]
        private FontController _orderNameLabel;

        [SerializeField]
        private FontController _speedUpCostLabel;

        [SerializeField]
        private FontController _deliverGemButtonLabel;

        [SerializeField]
        private FontController _unlockLabel;

        [SerializeField]
        private CountdownLabel _cooldownLabel;

        [SerializeField]
        private Button _deliverButton;

        [SerializeField]
        private Button _deliverGemButton;

        /// <summary>
        /// Set by Configure, which has to run before any state change that invokes it.
        /// </summary>
        private System.Action<bool> _onAnimationStateChangedCallback;

        private OrderBoardCollectionElementViewController _controller;

        private AnimatorStateMachineAdapter _adapter;

        /// <summary>
        /// The state names registered here must match the animator's states; each exit callback
        /// advances the chain to the next state.
        /// </summary>
        private void Awake()
        {
            _adapter = GetComponent<AnimatorStateMachineAdapter>();

            _adapter.AddAnimatorStateCallback("Deliver", AnimatorStateEventBitmask.StateExit, OnDeliverAnimationComplete);
            _adapter.AddAnimatorStateCallback("Delete", AnimatorStateEventBitmask.StateExit, OnDeleteAnimationComplete);
            _adapter.AddAnimatorStateCallback("RefreshComplete", AnimatorStateEventBitmask.StateExit, OnRefreshCompleteAnimationComplete);
            _adapter.AddAnimatorStateCallback("NewOrder", AnimatorStateEventBitmask.StateExit, OnNewOrderAnimationComplete);
            OrderBoardManager.OrderBoardSlotBecameReady += HandleOrderBoardSlotBecameReady;
        }

        private void OnDestroy()
        {
            _adapter.RemoveAnimatorStateCallback("Deliver", AnimatorStateEventBitmask.StateExit, OnDeliverAnimationComplete);
            _adapter.RemoveAnimatorStateCallback("Delete", AnimatorStateEventBitmask.StateExit, OnDeleteAnimationComplete);
            _adapter.RemoveAnimatorStateCallback("RefreshComplete", AnimatorStateEventBitmask.StateExit, OnRefreshCompleteAnimationComplete);
            _adapter.RemoveAnimatorStateCallback("NewOrder", AnimatorStateEventBitmask.StateExit, OnNewOrderAnimationComplete);
            OrderBoardManager.OrderBoardSlotBecameReady -= HandleOrderBoardSlotBecameReady;
        }

        /// <summary>
        /// Picks the starting state without animation: no order slot gives locked, a positive
        /// cooldown gives refreshing, anything else gives normal; the Idle trigger then settles the
        /// animator.
        /// </summary>
        public void Configure(OrderBoardCollectionElementViewConfig config)
        {
            _controller = config.controller;
            _onAnimationStateChangedCallback = config.animationStateChangedCallback;

            // IsSlotInCooldown reads the slot unguarded, so the null test comes first.
            if (_controller.IsOrderSlotNull)
            {
                ChangeToLockedState();
            }
            else if (_controller.IsSlotInCooldown)
            {
                ChangeToRefreshingState(false);
            }
            else
            {
                // Needed so that the animator doesn't play the deliver / reject / etc animation
                ChangeToNormalState(false);
            }

            _adapter.SetTrigger("Idle");
        }

        /// <summary>
        /// Shows exactly one of two buttons: the deliver button, with its tween playing, when the
        /// order can be completed; otherwise the gem button, labelled with the partial-complete
        /// cost.
        /// </summary>
        private void RefreshTextAndButtons()
        {
            _orderNameLabel.text = _controller.OrderSlot.Name;

            _controller.RefreshRequirements(_requirementContainer);

            _controller.RefreshRewards(_rewardContainer);

            var completed = _controller.OrderSlot.CanComplete();

            _deliverButton.gameObject.SetActive(completed);
            _deliverButton.interactable = completed;
            _deliverButton.GetComponent<TweenController>().Play = completed;

            var notCompleted = !completed;

            _deliverGemButton.gameObject.SetActive(notCompleted);
            _deliverGemButton.interactable = notCompleted;

            if (notCompleted)
            {
                _deliverGemButtonLabel.text = _controller.OrderSlot.PartialCompleteFavorCost.ToString();
            }
        }

        /// <summary>
        /// Refreshes labels first so the normal container is current when shown; Configure uses the
        /// unanimated form.
        /// </summary>
        public void ChangeToNormalState(bool animated = true)
        {
            RefreshTextAndButtons();

            _normalStateContainer.gameObject.SetActive(true);
            _refreshingStateContainer.gameObject.SetActive(false);
            _lockedStateContainer.gameObject.SetActive(false);

            if (animated)
            {
                _adapter.SetTrigger("Normal");
            }

            // Reports false, which lets the collection view re-enable scrolling.
            _onAnimationStateChangedCallback(false);
        }

        /// <summary>
        /// Only fires the trigger and reports true; the Deliver state's exit callback later opens
        /// the reward view.
        /// </summary>
        public void ChangeToDeliverState(bool animated = true)
        {
            if (animated)
            {
                _adapter.SetTrigger("Deliver");
            }

            _onAnimationStateChangedCallback(true);
        }

        /// <summary>
        /// The label shows the next unlock level for the player's current level; this state touches
        /// neither the animator nor the animation callback.
        /// </summary>
        public void ChangeToLockedState()
        {
            _normalStateContainer.gameObject.SetActive(false);
            _refreshingStateContainer.gameObject.SetActive(false);
            _lockedStateContainer.gameObject.SetActive(true);

            _unlockLabel.text = Singleton<AppStrings>.Instance.StringForKey("ORDER_BOARD:UNLOCK_LEVEL", Singleton<Game.OrderBoard.OrderSlotSchedule>.Instance.GetNextUnlockLevel(Singleton<UserInfo>.Instance.Level));
        }

        public void ChangeToRefreshingState(bool animated = true)
        {
            // Skipping the refresh animation to get a new slot faster can leave
            // the adapter reference null, so that scenario is handled here.
            if (_adapter == null)
            {
                return;
            }

            _normalStateContainer.gameObject.SetActive(false);

            _refreshingStateContainer.gameObject.SetActive(true);

            _lockedStateContainer.gameObject.SetActive(false);

            // Each time the state is entered, the countdown restarts from the slot's current
            // cooldown and the canvas group is reset to fully visible and interactable.
            _cooldownLabel.SetupCountdown(_controller.OrderSlot.Cooldown, null, null, null);
            _cooldownLabel.RestartCountdown();
            _refreshingStateContainer.GetComponent<CanvasGroup>().alpha = 1;
            _refreshingStateContainer.GetComponent<CanvasGroup>().interactable = true;

            _speedUpCostLabel.text = _controller.OrderSlot.SpeedUpCost.ToString();

            if (animated)
            {
                _adapter.SetTrigger("Refreshing");
            }

            _onAnimationStateChangedCallback(false);
        }

        /// <summary>
        /// Keeps the refreshing container visible while the RefreshComplete animation plays; its
        /// exit callback moves to the new-order state.
        /// </summary>
        void ChangeToRefreshCompleteState(bool animated = true)
        {
            _normalStateContainer.gameObject.SetActive(false);
            _refreshingStateContainer.gameObject.SetActive(true);
            _lockedStateContainer.gameObject.SetActive(false);

            if (animated)
            {
                _adapter.SetTrigger("RefreshComplete");
            }
        }

        /// <summary>
        /// Shows the normal container with the new order's text and buttons refreshed; the NewOrder
        /// exit then switches to the normal state.
        /// </summary>
        void ChangeToNewOrderState(bool animated = true)
        {
            _normalStateContainer.gameObject.SetActive(true);
            _refreshingStateContainer.gameObject.SetActive(false);
            _lockedStateContainer.gameObject.SetActive(false);

            if (animated)
            {
                _adapter.SetTrigger("NewOrder");
            }

            RefreshTextAndButtons();
        }

        /// <summary>
        /// Only the trigger; the Delete state's exit callback moves to refreshing.
        /// </summary>
        public void ChangeToDeleteState(bool animated = true)
        {
            if (animated)
            {
                _adapter.SetTrigger("Delete");
            }
        }

        void OnDeliverAnimationComplete()
        {
            _controller.ShowRewardView(OnRewardClaimed);
        }

        void OnDeleteAnimationComplete()
        {
            ChangeToRefreshingState();
        }

        void OnRefreshCompleteAnimationComplete()
        {
            ChangeToNewOrderState();
        }

        void OnNewOrderAnimationComplete()
        {
            ChangeToNormalState();
        }

        /// <summary>
        /// Every element receives this event, so the index check limits it to the slot that
        /// finished its cooldown.
        /// </summary>
        private void HandleOrderBoardSlotBecameReady(int slotIndex)
        {
            if(Index != slotIndex)
            {
                return;
            }

            ChangeToRefreshCompleteState();
        }


        #region ButtonInterface

        /// <summary>
        /// Passed to the reward view; once invoked, the slot shows its cooldown.
        /// </summary>
        void OnRewardClaimed()
        {
            ChangeToRefreshingState();
        }

        /// <summary>
        /// Passed to the delete-confirm view; the Delete animation plays only when the discard
        /// succeeds.
        /// </summary>
        void OnDeleteConfirmed()
        {
            bool success = _controller.DiscardOrder();

            if (success)
            {
                ChangeToDeleteState();
            }
        }

        public void OnDeliverButtonPressed()
        {
            bool success = _controller.DeliverOrder();

            if (success)
            {
                ChangeToDeliverState();
            }
        }

        /// <summary>
        /// On failure the controller has already presented the not-enough-gems view, and the slot
        /// stays as it was.
        /// </summary>
        public void OnDeliverGemButtonPressed()
        {
            bool success = _controller.DeliverGemOrder();

            if (success)
            {
                ChangeToDeliverState();
            }
        }

        /// <summary>
        /// Does not discard directly; discarding waits for confirmation through OnDeleteConfirmed.
        /// </summary>
        public void OnRefreshButtonPressed()
        {
            _controller.ShowDeleteConfirmView(OnDeleteConfirmed);
        }

        /// <summary>
        /// A successful speed-up goes straight to RefreshComplete without waiting for the
        /// slot-ready event.
        /// </summary>
        public void OnSpeedUpButtonPressed()
        {
            bool success = _controller.SpeedUpOrder();

            if (success)
            {
                ChangeToRefreshCompleteState();
            }
        }

        #endregion
    }
}
