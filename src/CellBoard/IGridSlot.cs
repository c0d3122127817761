/*
 * A grid slot's validity, world position and settable occupant, plus highlighting in a colour and
 * unhighlighting.
 */
using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard
{
	public interface IGridSlot
	{
		bool ContainsObject { get; }

		bool IsValid { get; }

		Vector3 TransformPosition { get; }

		IGridObject ObjectInSlot { get; set; }

		void Highlight(Color color);

		void Unhighlight();
	}
}
