/*
 * Drives one dynamic-item notice dialog. SetNoticeMessage stores the message, and Present queues
 * ShowView with the presentation manager. ShowView builds the dialog, hands itself and the message
 * to the view, and subscribes for dismissal. The view's button calls back into
 * PerformNoticeAction. Dismissal removes the queued ShowView and clears the message.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.DisplayNotice.UI;
using System.Collections.Generic;

namespace Belsavel.DisplayNotice {
	
	public class DynamicItemNoticeViewController : INoticeViewController, IViewEventSubscriber, IViewDismissSubscriber {

		private DynamicItemNoticeMessage _notice;
		private Dialog _dialog;
		
		public void SetNoticeMessage(INoticeMessage inputMessage) {
			// The cast gives null for any other message type, which leaves _notice null.
			_notice = inputMessage as DynamicItemNoticeMessage;
		}
		
		public void Present(ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(ShowView, type); 
		}
		
		private void ShowView() {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();
			ViewManagerRegistry.MainViewManager.Create<Dialog>("DynamicItemNoticeDialog", dialog => {
				_dialog = dialog;

				var noticeView = _dialog.GetComponent<DynamicItemNoticeView>();
				noticeView.Configure(new DynamicItemNoticeViewConfig { controller = this, message = _notice });
				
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
			
			if (!string.IsNullOrEmpty(action)) {
				// For "goToUrl:page" the opened URL is "page", the text from the prefix's length
				// onward, and the dialog stays open. Any other non-empty action does nothing.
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
