/*
 * Runs the quest dialog: the controller queues its creation with the presentation manager, fills
 * the list from the visible quest list and selects a quest, and the view forwards its buttons back
 * to the controller. Selecting a quest updates the title, task progress and go button, and hands
 * the quest to the quest UI manager for an intro or last chance. The controller keeps the dialog
 * reference only between showing and dismissal.
 */
using System.Linq;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Quests
{
	/// <summary>
	/// The quest dialog: the list of the player's quests and, for the selected one, its tasks and
	/// how far each has come.
	/// </summary>
	public class QuestView : MonoBehaviour
	{
		[SerializeField]
		private Transform _listContainer;
		[SerializeField]
		private FontController _titleLabel;
		[SerializeField]
		private FontController _tasksLabel;
		[SerializeField]
		private GameObject _goButton;

		private QuestViewController _controller;

		public Transform ListContainer
		{
			get { return _listContainer; }
		}

		public void Configure(QuestViewController controller)
		{
			_controller = controller;
		}

		public void ShowQuest(IQuest quest)
		{
			_titleLabel.text = quest.GetData().title;
			// Each task is paired by index with its message, so two tasks at 2 of 5 and 0 of 1
			// read as their descriptions followed by 2/5 and 0/1, joined by a semicolon.
			_tasksLabel.text = string.Join("; ", ((Quest)quest).Tasks.Select((task, index) => quest.GetData().tasks[index].description + " " + task.GetProgress() + "/" + quest.GetData().tasks[index].targetCount));
			_goButton.SetActive(!string.IsNullOrEmpty(quest.GetData().action));
		}

		public void OnGoPressed()
		{
			_controller.PerformQuestAction();
		}

		public void OnClosePressed()
		{
			_controller.CloseDialog();
		}
	}

	public class QuestViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private int _selectedQuestId;
		private Dialog _dialog;
		private QuestView _view;

		public QuestViewController(int selectedQuestId)
		{
			_selectedQuestId = selectedQuestId;
		}

		public static void Present(QuestViewController controller)
		{
			Present(controller, ViewPresentation.Immediate);
		}

		public static void Present(QuestViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("QuestDialog", dialog => {
				_dialog = dialog;
				_view = dialog.GetComponent<QuestView>();
				_view.Configure(this);
				var quests = VisibleQuestList.Instance.QuestList;
				new QuestListCollectionViewController(this, _view.ListContainer).ReloadData(quests);
				// Falls back to the first listed quest when the remembered id is not visible; an
				// empty list leaves nothing selected.
				var selected = quests.Find(quest => quest.Id == _selectedQuestId) ?? quests.FirstOrDefault();
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
				if (selected != null)
				{
					OnQuestSelected(selected);
				}
			});
		}

		/// <summary>
		/// Shows the quest's tasks; a new quest may show its intro, an expired one its last chance.
		/// </summary>
		public void OnQuestSelected(IQuest quest)
		{
			_selectedQuestId = quest.Id;
			_view.ShowQuest(quest);
			if (quest.IsExpired)
			{
				// CloseDialog goes along as the callback the UI manager may use to close this
				// dialog.
				QuestUIManager.Instance.OnExpiredQuestSelected(quest, CloseDialog);
			}
			else
			{
				QuestUIManager.Instance.OnNewQuestSelected(quest);
			}
		}

		/// <summary>
		/// The selected quest's action, once the dialog has gone.
		/// </summary>
		public void PerformQuestAction()
		{
			// The action is read before CloseDialog, and CloseDialog runs before the action is
			// performed.
			var action = QuestManager.Instance.LoadQuestById(_selectedQuestId).GetData().action;
			CloseDialog();
			QuestActions.QuestActionRegistry.Instance.Perform(action);
		}

		public void CloseDialog()
		{
			if (_dialog != null)
			{
				_dialog.Hide();
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			// Clearing the reference makes a later CloseDialog do nothing until the dialog is
			// shown again.
			_dialog = null;
		}
	}
}
