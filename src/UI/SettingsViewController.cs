/*
 * Shows the settings dialog as a queued view: Present pushes ShowView with no delay, and ShowView
 * creates, hooks up and shows the dialog, which the back button can hide. Dismissal undoes both
 * steps.
 */
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// The settings dialog, with the help, terms and privacy links.
	/// </summary>
	public class SettingsViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "SettingsDialog";

		private Dialog _dialog;

		public static void Present(SettingsViewController controller, ViewPresentation type)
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
			// The queue knows a view by its show action, so this same ShowView delegate is what
			// takes it off.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
