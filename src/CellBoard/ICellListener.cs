using Belsavel.Core;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Will runs before the grid slots change and Did after, so anything about the old slots must
	/// be read in Will. StoreCell, SellCell and AddCell report failure through their bool: false
	/// from AddCell means no free place, and false from SellCell means the cell is not sellable.
	/// RemoveCell is void, so callers have no failure to handle.
	/// </summary>
	public interface ICellListener
	{
	
		/// <summary>
		/// Triggers when a cell is going to move from one position to another.
		/// This is before the grid slots have been cleared or refilled.
		/// use public IGrid Grid to get the current slots covered, collect the data you need,
		/// or just exit if you need to do that afterward.
		/// </summary>
		/// <param name="cell">The cell that is calling the change.</param>
		/// <param name="fromTransform">The current transform of the Cell.</param>
		/// <param name="toTransform">The transform that will be applied to the cell.</param>
		void CellWillMoveToPosition(Cell cell, TransformData fromTransform, TransformData toTransform);
		
		/// <summary>
		/// Triggers when the movement of a cell is completed.
		/// This may be covering a feature like refilling the grid.
		/// </summary>
		/// <param name="cell">The cell that is calling the change.</param>
		/// <param name="fromTransform">The current transform of the Cell.</param>
		/// <param name="toTransform">The transform that is applied to the cell.</param>
		void CellDidMoveToPosition(Cell cell, TransformData fromTransform, TransformData toTransform);

		/// <summary>
		/// Stores the cell from its current position.
		/// NOTE: This returns true if the operation was successful.
		/// </summary>
		/// <returns>
		/// True if stored cell, False if not.
		/// </returns>
		/// <param name="cell">Cell attempting to be stored.</param>
		bool StoreCell(Cell cell);

		/// <summary>
		/// Removes the cell from its current position and does not provide resources. 
		/// This cannot fail... 
		/// </summary>
		void RemoveCell(Cell cell);
		
		/// <summary>
		/// Sells the cell currently on the board
		/// NOTE: May return false if not sellable.
		/// </summary>
		/// <returns>
		/// True if sell cell, False if cell is not something that can be sold.
		/// </returns>
		/// <param name="cell">Cell attempting to be sold.</param>
		bool SellCell(Cell cell);
		
		/// <summary>
		/// Adds a cell from outside the grid.
		/// NOTE: This will return false if there is no place for it. 
		/// </summary>
		/// <returns>
		/// True if added, false if there is no space for it.
		/// </returns>
		/// <param name="cell">The cell to add, this can be anything even outside the board.</param>
		bool AddCell(Cell cell);
							  
	}
}
