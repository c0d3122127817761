using UnityEngine;
using Belsavel.Core;

namespace Belsavel.UI
{
	/// <summary>
	/// The one "working on it" dialog: shown while the game waits, and the back button cannot
	/// leave it. A second Present while one is waiting or showing is ignored.
	/// </summary>
	public class ProcessingViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private static ProcessingViewController _instance;

		private readonly string _dialogName;
		private Dialog _dialog;
		private bool _creating;
		private bool _dismissPending;

		public ProcessingViewController(string dialogName)
		{
			_dialogName = dialogName;
		}

		public static void Present(ProcessingViewController controller, ViewPresentation type = ViewPresentation.Immediate)
		{
			if (_instance == null)
			{
				_instance = controller;
				Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
			}
		}

		/// <summary>
		/// Hides the dialog, once it has come if it is on its way, or drops it if it has not shown yet.
		/// </summary>
		public static void Dismiss()
		{
			if (_instance == null)
			{
				return;
			}
			if (_instance._dialog != null)
			{
				_instance._dialog.Hide();
			}
			else if (_instance._creating)
			{
				_instance._dismissPending = true;
			}
			else
			{
				Singleton<ViewPresentationManager>.Instance.Remove(_instance.ShowView);
				_instance = null;
			}
		}

		private void ShowView()
		{
			_creating = true;
			ViewManagerRegistry.MainViewManager.Create<Dialog>(_dialogName, dialog => {
				_dialog = dialog;
				dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
				if (_dismissPending)
				{
					dialog.Hide();
				}
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			_dialog = null;
			_instance = null;
		}
	}
}
