using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One tile of the bakery's floor. While the floor is edited, a tap makes it of the floor item
	/// picked in the shop.
	/// </summary>
	public class GroundBlock : BoardTile
	{
		protected override bool IsWall
		{
			get { return false; }
		}

		void GroundEditModeOnObjectTapEnded(TappableObject tappableObject)
		{
			SwitchTo(GroundEditMode.ItemId);
		}
	}
}
