/*
 * Collects the ids of quests that complete between a start and a stop of listening to the quest
 * manager's static completion event.
 */
using System.Collections.Generic;

namespace Belsavel.Quests
{
	/// <summary>
	/// Notes the quests completed while it listens.
	/// </summary>
	public class QuestCompletionTracker
	{
		private readonly List<int> _completedQuestIds = new List<int>();

		public List<int> CompletedQuestIds
		{
			get { return _completedQuestIds; }
		}

		/// <summary>
		/// Calling this twice without a stop subscribes twice, so each completion is then added
		/// twice.
		/// </summary>
		public void StartListeningForQuestCompletion()
		{
			QuestManager.OnQuestComplete += HandleQuestComplete;
		}

		public void StopListentingForQuestCompletion()
		{
			QuestManager.OnQuestComplete -= HandleQuestComplete;
		}

		private void HandleQuestComplete(IQuest quest)
		{
			_completedQuestIds.Add(quest.Id);
		}
	}
}
