/*
 * Shows the rating dialog through the presentation manager. Present queues ShowView, and ShowView
 * creates the dialog, adds the default Android back behaviour and subscribes to its events.
 * Dismissal removes the queued show and drops the subscription.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Asks the player to rate the game.
	/// </summary>
	public class StarRatingViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "StarRatingDialog";

		private Dialog _dialog;

		public static void Present(StarRatingViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			// Drops the push if it is still queued, so this controller does not show the dialog a
			// second time.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
