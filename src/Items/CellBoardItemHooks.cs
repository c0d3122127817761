namespace Belsavel.Items
{
	/// <summary>
	/// What changes a board item's income, such as mastery; the game registers them at start.
	/// </summary>
	public static class CellBoardItemHooks
	{
		public static SummatedIntHookList<CellBoardItemMessage> incomeHooks = new SummatedIntHookList<CellBoardItemMessage>();
	}
}
