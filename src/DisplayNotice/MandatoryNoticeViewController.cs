/*
 * Drives one mandatory notice dialog. Present queues ShowView, which creates the dialog,
 * configures its view with this controller and the message, and listens for dismissal. The view's
 * button routes to PerformNoticeAction. On dismissal the queued entry is removed, the message is
 * dropped and the dialog is unsubscribed.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.DisplayNotice.UI;
using System.Collections.Generic;

namespace Belsavel.DisplayNotice {
	
	public class MandatoryNoticeViewController : INoticeViewController, IViewEventSubscriber, IViewDismissSubscriber {

		private MandatoryNoticeMessage _notice;
		private Dialog _dialog;
		
		public void SetNoticeMessage(INoticeMessage inputMessage) {
			// Any message that is not a MandatoryNoticeMessage leaves _notice null.
			_notice = inputMessage as MandatoryNoticeMessage;
		}
		
		public void Present(ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(ShowView, type); 
		}
		
		private void ShowView() {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create<Dialog>("MandatoryNoticeDialog", dialog => {
				_dialog = dialog;
				
				var noticeView = _dialog.GetComponent<MandatoryNoticeView>();
				noticeView.Configure(new MandatoryNoticeViewConfig { controller = this, message = _notice });

				_dialog.SubscribeToViewEvents(this);
				_dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
				_dialog.GetOrAddComponent<SnapshotRemovalBehavior>();
				_dialog.Show();
			});
		}
		
		public void OnViewDismiss(GameObject view) {
			if(Singleton<ViewPresentationManager>.Instance != null) 
			{
				Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			}
			_notice = null;
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}
		
		public void PerformNoticeAction() {
			string action = null;
			if(_notice != null && _notice.displayNotice != null)
				action = _notice.displayNotice.action;

			if (!string.IsNullOrEmpty(action))
			{
				// The URL is taken from character eight onward, so "goToUrl:page" opens "page".
				// Other actions change nothing.
				if (action.Contains("goToUrl:")) {
					Application.OpenURL(action.Substring("goToUrl:".Length));
				}
			}
			else if (_dialog != null) {
				_dialog.Hide();
			}
		}
	}
}
