/*
 * MessageViewController hands its ShowView to the ViewPresentationManager, which calls it when the
 * view's turn comes. ShowView then makes the dialog from the prefab and configures its MessageView
 * with the controller. The controller subscribes to the dialog's events before showing it.
 * MessageView's buttons call back into the controller, which hides the dialog and runs the chosen
 * action. On dismissal the controller removes ShowView from the presentation manager and
 * unsubscribes.
 */
using System;
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.UI
{
	/// <summary>
	/// Shows the message controller's title, text and buttons; the cancel button only where the
	/// controller asks for it. A label whose text the controller leaves empty keeps the prefab's.
	/// </summary>
	public class MessageView : MonoBehaviour, IConfigurable<MessageViewController>
	{
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private FontController _messageLabel;
		[SerializeField]
		private FontController _continueLabel;
		[SerializeField]
		private FontController _cancelLabel;
		[SerializeField]
		private GameObject _cancelButton;

		private MessageViewController _controller;

		public void Configure(MessageViewController controller)
		{
			// Both button handlers go through this field, so a press before Configure has run
			// would find it null.
			_controller = controller;
			_titleLabel.text = controller.Title;
			_messageLabel.text = controller.Message;
			if (!string.IsNullOrEmpty(controller.ContinueText))
			{
				_continueLabel.text = controller.ContinueText;
			}
			if (!string.IsNullOrEmpty(controller.CancelText))
			{
				_cancelLabel.text = controller.CancelText;
			}
			_cancelButton.SetActive(controller.ShowsCancelButton);
		}

		public void OnContinuePressed()
		{
			_controller.OnContinuePressed();
		}

		public void OnCancelPressed()
		{
			_controller.OnCancelPressed();
		}
	}

	/// <summary>
	/// A message dialog: a title, a text, a continue button and, where asked, a cancel button;
	/// each button hides the dialog, then runs its action. The back button cancels.
	/// </summary>
	public class MessageViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kDefaultPrefabName = "MessageDialog";

		private readonly string _prefabName;
		private readonly Action _continueAction;
		private readonly Action _cancelAction;
		private Dialog _dialog;

		/// <summary>
		/// With only a title and a message given, the dialog uses the "MessageDialog" prefab, keeps
		/// the prefab's button labels, runs no action and hides the cancel button.
		/// </summary>
		public MessageViewController(string title, string message, string prefabName = kDefaultPrefabName, string continueText = null,
			string cancelText = null, Action continueAction = null, Action cancelAction = null, bool showCancelButton = false)
		{
			Title = title;
			Message = message;
			_prefabName = prefabName;
			ContinueText = continueText;
			CancelText = cancelText;
			_continueAction = continueAction;
			_cancelAction = cancelAction;
			ShowsCancelButton = showCancelButton;
		}

		public string Title { get; private set; }
		public string Message { get; private set; }
		public string ContinueText { get; private set; }
		public string CancelText { get; private set; }
		public bool ShowsCancelButton { get; private set; }

		public static void Present(MessageViewController controller, ViewPresentation type = ViewPresentation.Immediate)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		private void ShowView()
		{
			// _dialog is set only inside this callback, so both button handlers and OnViewDismiss
			// need ShowView to have run first.
			ViewManagerRegistry.MainViewManager.Create<Dialog>(_prefabName, dialog => {
				_dialog = dialog;
				dialog.GetComponent<MessageView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				// This subscription is what brings OnViewDismiss once the dialog hides.
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnViewDismiss(GameObject view)
		{
			// This is the same controller's ShowView that Present pushed, so the removal matches
			// that entry, and the view stops counting as showing.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}

		public void OnContinuePressed()
		{
			_dialog.Hide();
			if (_continueAction != null)
			{
				_continueAction();
			}
		}

		public void OnCancelPressed()
		{
			// Works like OnContinuePressed, but with the cancel action, which may also be null.
			_dialog.Hide();
			if (_cancelAction != null)
			{
				_cancelAction();
			}
		}
	}
}
