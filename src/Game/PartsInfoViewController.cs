/*
 * Queues a parts info dialog with the presentation manager and, when its turn comes, creates and
 * configures it. On dismissal it undoes that setup: the HUD Hidden state pushed in ShowView is
 * removed, ShowView is taken out of the presentation queue, and view events are unsubscribed.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
	public class PartsInfoViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		#region Public Static Methods
		public static void Present(PartsInfoViewController controller, ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}
		#endregion

		#region Private Methods
		private void ShowView() {
			ViewManagerRegistry.MainViewManager.Create<Dialog>("PartsInfoDialog", dialog => {
				Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
				_partsInfoView = dialog.GetComponent<PartsInfoView>();
				_partsInfoView.Configure(this);
				
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}
		#endregion

		#region IViewDismissSubscriber
		public void OnViewDismiss(UnityEngine.GameObject view) {
			Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}
		#endregion
	
		#region Public Methods
		
		/// <summary>
		/// Returns a new, empty dictionary on every call, so PartsInfoView.Configure shows no rows
		/// and hides every slot.
		/// </summary>
		public Dictionary<string, string> GetPartImageViews() {
			//better to return an empty dictionary than a null value
			return new Dictionary<string, string>();
		}
		
		#endregion

		#region Button Delegate
		/// <summary>
		/// Requires the ShowView callback to have run first. Before that, _partsInfoView is null
		/// and this call throws.
		/// </summary>
		public void CloseDialog() {
			_partsInfoView.GetComponent<Dialog>().Hide();
		}
		#endregion

		#region Private Fields
		private PartsInfoView _partsInfoView;
		#endregion
	}
}
