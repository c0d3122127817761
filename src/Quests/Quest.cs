using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
	/// <summary>
	/// A quest of the content and, once started, the user's part in it; its tasks listen to the
	/// game while it runs.
	/// </summary>
	public class Quest : IQuest
	{
		private readonly QuestMessage _message;
		private readonly List<QuestTask> _tasks = new List<QuestTask>();

		public Quest(QuestMessage message, UserQuestMessage state)
		{
			_message = message;
			State = state;
		}

		/// <summary>
		/// Null until the quest starts.
		/// </summary>
		public UserQuestMessage State { get; private set; }

		public int Id { get { return _message.id; } }
		public bool IsVisible { get { return !_message.isHidden; } }
		public bool IsFeatured { get { return _message.isFeatured; } }
		public bool IsTimeDependent { get { return _message.endTime > 0; } }
		public bool HasExpiredView { get { return _message.hasExpiredView; } }
		public bool IsStarted { get { return State != null; } }
		public bool IsCompleted { get { return State != null && State.completed; } }

		public bool IsNew
		{
			get { return State == null || !State.seen; }
			set { State.seen = !value; }
		}

		public bool IsExpired
		{
			get { return IsTimeDependent && TimeUtils.Now >= _message.endTime; }
		}

		public IEnumerable<QuestTask> Tasks
		{
			get { return _tasks; }
		}

		public QuestMessage GetData()
		{
			return _message;
		}

		public bool CanComplete()
		{
			return _tasks.Count > 0 && _tasks.All(task => task.IsComplete);
		}

		public long GetTimeRemaining()
		{
			return IsTimeDependent ? System.Math.Max(0, _message.endTime - TimeUtils.Now) : 0;
		}

		/// <summary>
		/// Makes the tasks with the progress the state keeps, and sets them listening.
		/// </summary>
		public void Start(UserQuestMessage state)
		{
			State = state;
			for (int i = 0; i < _message.tasks.Count; i++)
			{
				var task = QuestTaskRegistry.Instance.CreateTask(_message.tasks[i], this);
				task.SetProgress(i < state.taskProgress.Count ? state.taskProgress[i] : 0);
				_tasks.Add(task);
				task.AttachToEvents();
			}
		}

		public void Stop()
		{
			foreach (var task in _tasks)
			{
				task.DetachFromEvents();
			}
			_tasks.Clear();
		}
	}
}
