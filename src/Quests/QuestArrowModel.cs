namespace Belsavel.Quests
{
	/// <summary>
	/// What the HUD's quest arrow points out: the quest that last started or moved on, until the
	/// quest view opens.
	/// </summary>
	public class QuestArrowModel
	{
		public enum QuestStatus
		{
			None,
			Started,
			Progressed
		}

		public QuestStatus CurrentQuestStatus { get; private set; }
		/// <summary>
		/// -1 for none, as the quest UI has it.
		/// </summary>
		public int CurrentQuestId { get; private set; } = -1;

		public void OnQuestStarted(IQuest quest)
		{
			CurrentQuestStatus = QuestStatus.Started;
			CurrentQuestId = quest.Id;
		}

		public void OnQuestProgress(IQuestTask task)
		{
			CurrentQuestStatus = QuestStatus.Progressed;
			CurrentQuestId = task.Quest.Id;
		}

		public void Clear()
		{
			CurrentQuestStatus = QuestStatus.None;
			CurrentQuestId = -1;
		}
	}
}
