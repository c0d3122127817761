using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Slots are addressed by separate int x and y values; SetDimension sets the count on each
	/// axis.
	/// </summary>
	public interface IGridSlotView
	{
		// This checks to see if the slot view is empty.
		bool IsEmpty();

		// This sets whether the slot at a position is valid or not
		void SetValid(bool valid, int x, int y);

		void HighlightSlot(Color color, int x, int y);

		void UnhighlightSlot(int x, int y);

		Vector3 SlotTransformPosition(int x, int y);

		// These methods Manipulate the slots themselves.
		void SetDimension(int dimX, int dimY);

		void ClearSlots();
	}
}
