using Belsavel.Core.ChangeEvents;
using Belsavel.Core.GameContext;
using Belsavel.Events;

namespace Belsavel.Quests
{
	/// <summary>
	/// How a task reports its progress to the server.
	/// </summary>
	public enum SendQTChangeEventMode
	{
		SendOnProgress,
		NeverSend
	}

	/// <summary>
	/// A task of a quest: it listens to the game events of its kind while its quest runs, and
	/// counts towards the target of its message. A change of progress reaches the quest manager
	/// and, unless the task says never, the server.
	/// </summary>
	public abstract class QuestTask : IQuestTask, IEventListener
	{
		protected readonly QuestTaskMessage _message;
		protected SendQTChangeEventMode _sendCEMode;
		private readonly IQuest _quest;
		private int _progress;

		protected QuestTask(QuestTaskMessage message, IQuest quest)
		{
			_message = message;
			_quest = quest;
			SetSendChangeEventMode();
		}

		public IQuest Quest
		{
			get { return _quest; }
		}

		public bool IsComplete
		{
			get { return _progress >= _message.targetCount; }
		}

		/// <summary>
		/// What the task aims at, such as a craft.
		/// </summary>
		public int TargetId
		{
			get { return _message.targetId; }
		}

		public abstract void AttachToEvents();

		public abstract void DetachFromEvents();

		public abstract QuestTaskType GetTaskType();

		/// <summary>
		/// Whether the event changed the task's progress.
		/// </summary>
		protected abstract bool HandleReceivedEvent(IEvent eventReceived);

		protected virtual void SetSendChangeEventMode()
		{
			_sendCEMode = SendQTChangeEventMode.SendOnProgress;
		}

		public int GetProgress()
		{
			return _progress;
		}

		public void SetProgress(int progress)
		{
			_progress = progress;
		}

		public void OnEventReceived(IEvent eventReceived)
		{
			if (!HandleReceivedEvent(eventReceived))
			{
				return;
			}
			if (_sendCEMode == SendQTChangeEventMode.SendOnProgress)
			{
				ChangeEventController.Instance.AddChangeEvent(new QuestTaskProgressChangeEventMessage(_quest.Id, _quest.GetData().tasks.IndexOf(_message), _progress));
			}
			QuestManager.Instance.OnTaskProgress(this);
		}
	}
}
