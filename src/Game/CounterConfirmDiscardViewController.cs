/*
 * Shows a counter's food in a confirm dialog and, on confirm, discards it and hides the dialog.
 * Present pushes ShowView to the presentation manager. ShowView creates the dialog, points the
 * view's discard button here, fills it from the counter and subscribes for dismissal. On dismissal
 * the controller takes ShowView back out and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Asks before a counter's food is thrown away.
	/// </summary>
	public class CounterConfirmDiscardViewController : IViewEventSubscriber, IViewDismissSubscriber, ICounterConfirmDiscardViewDataSource
	{
		private readonly CounterCellBehaviour _counter;
		private Dialog _dialog;

		public CounterConfirmDiscardViewController(CounterCellBehaviour counter)
		{
			_counter = counter;
		}

		/// <summary>
		/// Read from the counter's secondary item on each get, so the view shows what the counter
		/// holds when Configure runs.
		/// </summary>
		public string ItemThumbnail { get { return _counter.GetSecondaryItem().CellBoardItem.thumbnail; } }

		public string ItemName { get { return _counter.GetSecondaryItem().BaseItem.name; } }

		public int ItemCount { get { return _counter.TotalOrderQuantity; } }

		public static void Present(CounterConfirmDiscardViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CounterConfirmDiscardDialog", dialog => {
				_dialog = dialog;
				var view = dialog.GetComponent<CounterConfirmView>();
				// Set before Configure so the view's discard button reaches this controller.
				view.discardController = this;
				view.Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void Discard()
		{
			// The counter discards first, then the dialog hides. _dialog exists only after
			// ShowView's callback has run.
			_counter.Discard();
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			// Matches the Push in Present, taking ShowView back out once the dialog has gone.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
