using System;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// The board's walls: they tell when a decoration is hung on them or taken down.
	/// </summary>
	public static class BoardWallFeature
	{
		public static event Action<IEditableItem> OnWallDecoAddedToBoard = delegate {};
		public static event Action<IEditableItem> OnWallDecoRemovedFromBoard = delegate {};

		public static void AddWallDeco(IEditableItem item)
		{
			OnWallDecoAddedToBoard(item);
		}
	}
}
