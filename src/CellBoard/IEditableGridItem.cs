namespace Belsavel.CellBoard
{
	/// <summary>
	/// An editable item that stands on a grid, such as a wall decoration.
	/// </summary>
	public interface IEditableGridItem : IEditableItem, IGridObject
	{
	}
}
