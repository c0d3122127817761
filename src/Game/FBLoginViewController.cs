/*
 * Shows the Facebook login prompt dialog and starts the login from it. FBLoginViewController
 * queues ShowView with the presentation manager. When ShowView runs, it hides the HUD, builds the
 * dialog and gives an FBLoginViewConfig to the FBLoginView component, which picks the reward or
 * no-reward panel and sends its button presses back to the controller. Dismissal undoes the HUD
 * state, removes the queued ShowView and unsubscribes. A failed login opens the login failure
 * dialog.
 */
using UnityEngine;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Social;
using Belsavel.DisplayNotice;

namespace Belsavel.Game
{
    public class FBLoginViewConfig
    {
        public bool showRewards;
        public int rewardAmount;
        public FBLoginViewController controller;
    }

    public class FBLoginView : MonoBehaviour, IConfigurable<FBLoginViewConfig>
    {
        private FBLoginViewController _controller;

        [SerializeField]
        private GameObject _rewardView;
        [SerializeField]
        private GameObject _noRewardView;
        [SerializeField]
        private FontController _rewardText;
        [SerializeField]
        private FontController _rewardInfoText;

        /// <summary>
        /// Exactly one of the two panels is active after this call. With showRewards true and
        /// rewardAmount 25, the reward label reads "x25" and the info text is the shared reward
        /// format filled with 25.
        /// </summary>
        public void Configure(FBLoginViewConfig config)
        {
            _controller = config.controller;
            if (config.showRewards)
            {
                _rewardView.SetActive(true);
                _noRewardView.SetActive(false);
                _rewardText.text = "x" + config.rewardAmount;
                _rewardInfoText.text = string.Format(AppSharedStrings.FBLoginReward, config.rewardAmount);
            }
            else
            {
                _rewardView.SetActive(false);
                _noRewardView.SetActive(true);
            }
        }

        public void OnClosePressed()
        {
            _controller.CloseDialog();
        }

        public void OnFBLoginPressed()
        {
            _controller.FBLogin();
        }
    }

    public class FBLoginViewController : INoticeViewController, IViewEventSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
    {
        private FBLoginView _loginView;

        /// <summary>
        /// Static counterpart of the instance Present; both push the same ShowView callback with
        /// 0.0f as the third argument.
        /// </summary>
        public static void Present(FBLoginViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0.0f);
        }

        private void ShowView()
        {
            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "FBLoginDialog", delegate(Dialog dialog)
            {
                Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
                _loginView = dialog.GetComponent<FBLoginView>();
                // The reward panel is chosen each time the dialog is built, from FacebookHelper's
                // incentive check at that moment.
                _loginView.Configure(new FBLoginViewConfig()
                {
                    controller = this,
                    showRewards = Singleton<FacebookHelper>.Instance.ShouldAwardLoginIncentive(),
                    rewardAmount = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor
                });
                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                dialog.SubscribeToViewEvents(this);
                dialog.Show();
            });
        }

        public void Present(ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(ShowView, type, 0.0f);
        }

        public void SetNoticeMessage(INoticeMessage inputMessage)
        {
        }

        public void OnViewHideBegin(GameObject view)
        {
        }

        /// <summary>
        /// Reverses ShowView's setup: it pops the Hidden HUD state pushed there, drops ShowView
        /// from the presentation queue and stops receiving this dialog's events.
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
        }

        public void CloseDialog()
        {
            _loginView.GetComponent<Dialog>().Hide();
        }

        /// <summary>
        /// Login starts only when not already connected, but the dialog closes in both cases. The
        /// success callback is null, so only a failure gets follow-up handling here.
        /// </summary>
        public void FBLogin()
        {
            if (!Singleton<FacebookHelper>.Instance.IsConnected)
            {
                Singleton<FacebookHelper>.Instance.Login(null, FBLoginFailed);
            }
            CloseDialog();
        }

        private void FBLoginFailed(string message)
        {
            FBLoginFailureViewController.Present(new FBLoginFailureViewController(), ViewPresentation.Immediate);
        }
    }
}
