namespace Belsavel.CellBoard
{
	/// <summary>
	/// Which cells of a category a query takes.
	/// </summary>
	public enum CategoryType
	{
		AllTypes
	}
}
