/*
 * The kinds of quest task that the task registry maps to classes.
 */
namespace Belsavel.Quests
{
	public enum QuestTaskType
	{
		QuestTaskPopulationHave,
		QuestTaskStartCraft,
		QuestTaskHarvestCraft
	}
}
