/*
 * Presents the coming-soon dialog through the presentation queue. ShowView calls the main canvas
 * snapshotter's PauseAndDisplay, creates the dialog, binds its view to this controller, and adds
 * back-button hiding and snapshot removal before showing it. On dismissal the queued entry and the
 * event subscription are removed.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.UI
{
	public class SocialComingSoonViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		public static void Present (SocialComingSoonViewController controller, ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		SocialComingSoonView _comingSoonView;

		void ShowView () {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "SocialComingSoonDialog", delegate(Dialog dialog) {
				_comingSoonView = dialog.GetComponent<SocialComingSoonView>();
				_comingSoonView.Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss (GameObject view) {
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			view.GetComponent<ViewShowHideHelper>().Unsubscribe(this);
		}
		
		public void CloseDialog () {
			// Works only after ShowView's callback has run, since _comingSoonView is set there.
			_comingSoonView.GetComponent<Dialog>().Hide();
		}
	}
}
