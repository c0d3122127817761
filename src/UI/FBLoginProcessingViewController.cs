/*
 * Shows a single processing dialog while a Facebook login runs and closes it when the login ends.
 * The static _instance lets only one controller be active: Present ignores calls while one exists,
 * and the static Dismiss acts on it. The dialog is created through a callback, so Dismiss may run
 * before the dialog exists. In that case _doNotShow makes the callback hide the dialog at once and
 * clean up through OnDoNotShow instead of OnViewDismiss.
 */
using UnityEngine;
using Soomla.Profile;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Social;

namespace Belsavel.UI
{
    public class FBLoginProcessingViewController : IViewEventSubscriber, IViewDismissSubscriber
    {
        private static FBLoginProcessingViewController _instance = null;

        private Dialog _dialog;
        private string _dialogName;
        private bool _doNotShow;

        public FBLoginProcessingViewController(string dialogName = "FBLoginProcessingDialog")
        {
            _dialogName = dialogName;
            _doNotShow = false;
        }

        /// <summary>
        /// A second Present while a controller is active drops the new controller without showing
        /// anything.
        /// </summary>
        public static void Present(FBLoginProcessingViewController controller, ViewPresentation type)
        {
            if (_instance == null)
            {
                _instance = controller;
                Singleton<ViewPresentationManager>.Instance.Push(_instance.ShowView, type, 0.0f);
            }
        }

        private void ShowView()
        {
            Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
            ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, _dialogName, delegate(Dialog dialog)
            {
                // The login event handlers are attached only once the dialog is shown, and
                // OnViewDismiss removes them.
                if (!_doNotShow)
                {
                    _dialog = dialog;
                    _dialog.SubscribeToViewEvents(this);
                    _dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
                    _dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
                    _dialog.Show();
                    ProfileEvents.OnLoginCancelled += FBLoginCanceled;
                    ProfileEvents.OnLoginFailed += FBLoginFailed;
                    ProfileEvents.OnLoginFinished += FBLoggedIn;
                }
                else
                {
                    // This path never subscribes to the dialog's events, so OnViewDismiss does not
                    // run for it. OnDoNotShow does the cleanup instead, and its ResumeAndHide
                    // undoes the PauseAndDisplay above because no SnapshotRemovalBehavior is
                    // attached here.
                    dialog.Hide();
                    OnDoNotShow();
                }
            });
        }

        private void FBLoginCanceled(Provider provider, string payload)
        {
            Dismiss();
        }

        /// <summary>
        /// Closes the processing dialog before queuing the failure dialog.
        /// </summary>
        private void FBLoginFailed(Provider provider, string message, string payload)
        {
            Dismiss();
            FBLoginFailureViewController.Present(new FBLoginFailureViewController(), ViewPresentation.Immediate);
        }

        private void FBLoggedIn(UserProfile profile, string payload)
        {
            Dismiss();
        }

        /// <summary>
        /// Does nothing when no controller is active.
        /// </summary>
        public static void Dismiss()
        {
            if (_instance != null)
            {
                if (_instance._dialog != null)
                {
                    _instance._dialog.Hide();
                }
                else
                {
                    _instance._doNotShow = true;
                }
            }
        }

        public void OnViewDismiss(GameObject view)
        {
            ProfileEvents.OnLoginCancelled -= FBLoginCanceled;
            ProfileEvents.OnLoginFailed -= FBLoginFailed;
            ProfileEvents.OnLoginFinished -= FBLoggedIn;
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            _dialog.UnsubscribeToViewEvents(this);
            _dialog = null;
            // Clearing the instance lets the next Present show a new dialog.
            _instance = null;
        }

        private void OnDoNotShow()
        {
            Snapshotter.MainCanvasSnapshotter.ResumeAndHide();
            Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
            _instance = null;
        }
    }
}
