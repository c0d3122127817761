using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
	/// <summary>
	/// Which task class takes each kind of quest task; the game registers its own at start.
	/// </summary>
	public class QuestTaskRegistry
	{
		public static readonly QuestTaskRegistry Instance = new QuestTaskRegistry();

		private readonly Dictionary<QuestTaskType, Func<QuestTaskMessage, IQuest, QuestTask>> _taskMakers = new Dictionary<QuestTaskType, Func<QuestTaskMessage, IQuest, QuestTask>>();

		public void Register(QuestTaskType taskType, Func<QuestTaskMessage, IQuest, QuestTask> makeTask)
		{
			_taskMakers[taskType] = makeTask;
		}

		/// <summary>
		/// The unfinished tasks of the kinds, in started quests, that aim at the craft.
		/// </summary>
		public List<IQuestTask> GetActiveCraftTasksRequiringCraftId(QuestTaskType[] taskTypes, int craftId)
		{
			return QuestManager.Instance.Quests.Where(quest => quest.IsStarted && !quest.IsCompleted).SelectMany(quest => quest.Tasks)
				.Where(task => !task.IsComplete && taskTypes.Contains(task.GetTaskType()) && task.TargetId == craftId).Cast<IQuestTask>().ToList();
		}

		public QuestTask CreateTask(QuestTaskMessage message, IQuest quest)
		{
			Func<QuestTaskMessage, IQuest, QuestTask> makeTask;
			if (!_taskMakers.TryGetValue(message.taskType, out makeTask))
			{
				throw new InvalidOperationException("No task class takes " + message.taskType);
			}
			return makeTask(message, quest);
		}
	}
}
