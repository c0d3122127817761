namespace Belsavel.Quests
{
	/// <summary>
	/// One task of a quest, as its listeners see it.
	/// </summary>
	public interface IQuestTask
	{
		IQuest Quest { get; }
		int GetProgress();
		bool IsComplete { get; }
	}
}
