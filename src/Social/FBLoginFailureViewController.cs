/*
 * Shows the Facebook login failure dialog. Present queues ShowView, which hides the HUD, creates
 * the dialog, passes this controller to the view and subscribes to its events. OnViewDismiss then
 * restores the HUD state, removes the queued ShowView and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Social
{
    public class FBLoginFailureViewController : IViewEventSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
    {
        private FBLoginFailureView _failView;

        public static void Present(FBLoginFailureViewController controller, ViewPresentation type)
        {
            Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0.0f);
        }

        /// <summary>
        /// Unlike the login prompt, this neither pauses the main canvas snapshot nor attaches
        /// SnapshotRemovalBehavior.
        /// </summary>
        private void ShowView()
        {
            ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "FBLoginFailedDialog", delegate(Dialog dialog)
            {
                Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
                _failView = dialog.GetComponent<FBLoginFailureView>();
                _failView.Configure(this);
                dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
                dialog.SubscribeToViewEvents(this);
                dialog.Show();
            });
        }

        public void OnViewHideBegin(GameObject view)
        {
        }

        public void OnViewDismiss(GameObject view)
        {
            Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
        }

        /// <summary>
        /// Works only after ShowView's callback has set _failView.
        /// </summary>
        public void CloseDialog()
        {
            _failView.GetComponent<Dialog>().Hide();
        }
    }
}
