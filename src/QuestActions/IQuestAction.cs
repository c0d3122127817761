namespace Belsavel.QuestActions
{
	/// <summary>
	/// Something a quest's "go" button does, named by its command; the command's parts follow it
	/// after colons.
	/// </summary>
	public interface IQuestAction
	{
		bool Perform(string[] commandComponents);

		string GetCommand();

		QuestActionPriority GetPriority();
	}
}
