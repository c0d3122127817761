/*
 * Shows the dialog that reports the Facebook login bonus. The controller queues ShowView, which
 * hides the HUD, builds the dialog and fills FBLoginRewardView with the player's current favor
 * total and the configured bonus. The view's close button calls back to CloseDialog. Dismissal
 * restores the HUD, removes the queued ShowView and unsubscribes.
 */
using UnityEngine;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.Social
{
    public class FBLoginRewardViewConfig
    {
        public int favorAmount;
        public int rewardAmount;
        public FBLoginRewardViewController controller;
    }

    public class FBLoginRewardView : MonoBehaviour, IConfigurable<FBLoginRewardViewConfig>
    {
        private FBLoginRewardViewController _controller;

        [SerializeField]
        private GameObject _favorHudView;
        [SerializeField]
        private GameObject _favorImageView;
        [SerializeField]
        private FontController _favorHudText;
        [SerializeField]
        private FontController _rewardText;

        /// <summary>
        /// Adds the text's local position to its container's local position. The sum equals the
        /// text's offset in the container's parent space when the container is neither scaled nor
        /// rotated.
        /// </summary>
        public Vector3 FavorHudRectPosition
        {
            get
            {
                return _favorHudText.GetComponent<RectTransform>().transform.localPosition + _favorHudView.GetComponent<RectTransform>().transform.localPosition;
            }
        }

        /// <summary>
        /// Uses the local position only, so the value is relative to the image's own parent.
        /// </summary>
        public Vector3 FavorImageRectPosition
        {
            get
            {
                return _favorImageView.GetComponent<RectTransform>().transform.localPosition;
            }
        }

        /// <summary>
        /// The HUD text shows the favor total as a plain number, and the reward line fills the
        /// shared purchase-confirmation format with the bonus. For example, favorAmount 120 and
        /// rewardAmount 25 give "120" and the format filled with 25.
        /// </summary>
        public void Configure(FBLoginRewardViewConfig config)
        {
            _controller = config.controller;
            _favorHudText.text = config.favorAmount.ToString();
            _rewardText.text = string.Format(AppSharedStrings.CurrencyPurchaseFavorAmountConfirmation, config.rewardAmount);
        }

        public void OnClosePressed()
        {
            _controller.CloseDialog();
        }
    }

    public class FBLoginRewardViewController : IViewEventSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
    {
        private FBLoginRewardView _rewardView;

        public static void Present(FBLoginRewardViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0.0f);
        }

        private void ShowView()
        {
            ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "FBLoginRewardDialog", delegate(Dialog dialog)
            {
                Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
                _rewardView = dialog.GetComponent<FBLoginRewardView>();
                // Both amounts are read when the dialog is built, so the favor total is whatever
                // UserInfo holds at that moment.
                _rewardView.Configure(new FBLoginRewardViewConfig()
                {
                    controller = this,
                    favorAmount = Singleton<UserInfo>.Instance.FavorAmount,
                    rewardAmount = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor
                });
                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.SubscribeToViewEvents(this);
                dialog.Show();
            });
        }

        public void OnViewHideBegin(GameObject view)
        {
        }

        /// <summary>
        /// Undoes ShowView's HUD push, queue entry and event subscription.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
        }

        public void CloseDialog()
        {
            _rewardView.GetComponent<Dialog>().Hide();
        }

        private void OnAnimationComplete()
        {
            CurrencyShopAnimatedCoinViewController.OnAnimationComplete -= OnAnimationComplete;
            _rewardView.GetComponent<Dialog>().Hide();
        }
    }
}
