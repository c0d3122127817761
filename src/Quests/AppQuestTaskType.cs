namespace Belsavel.Quests
{
	/// <summary>
	/// The game's own kinds of quest task, beyond the shared ones.
	/// </summary>
	public static class AppQuestTaskType
	{
		public const QuestTaskType QuestTaskDiscovery = (QuestTaskType)100;
		public const QuestTaskType QuestTaskHaveDiscovery = (QuestTaskType)101;
	}
}
