namespace Belsavel.QuestActions
{
	/// <summary>
	/// A game's own action takes a command over a shared one of the same name.
	/// </summary>
	public enum QuestActionPriority
	{
		Shared,
		GameSpecific
	}
}
