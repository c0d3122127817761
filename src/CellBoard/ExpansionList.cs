namespace Belsavel.CellBoard
{
	/// <summary>
	/// The pieces of land that the board can grow by.
	/// </summary>
	public class ExpansionList<TExpansion, TSelf> : Singleton<TSelf>
		where TExpansion : ExpansionMessage
		where TSelf : ExpansionList<TExpansion, TSelf>
	{
	}
}
