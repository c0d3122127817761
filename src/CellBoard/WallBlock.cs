using Belsavel.GameModes;
using Belsavel.InputHandling;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One tile of the bakery's wall; wall decorations such as the door hang on it. While the walls
	/// are edited, a tap makes it of the wall item picked in the shop.
	/// </summary>
	public class WallBlock : BoardTile
	{
		protected override bool IsWall
		{
			get { return true; }
		}

		void WallEditModeOnObjectTapEnded(TappableObject tappableObject)
		{
			SwitchTo(WallEditMode.ItemId);
		}
	}
}
