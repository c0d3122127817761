using System;

namespace Belsavel.GameModes
{
	/// <summary>
	/// Choosing a wall for the wall item picked in the shop; only the walls take taps.
	/// </summary>
	public class WallEditMode : GameMode<WallEditMode>
	{
		public static event Action OnWallEditModeEntered = delegate {};
		public static event Action OnWallEditModeWillLeave = delegate {};

		/// <summary>
		/// The wall item that the wall takes.
		/// </summary>
		public static int ItemId { get; set; }

		protected override void DidEnter()
		{
			OnWallEditModeEntered();
		}

		protected override void WillLeave()
		{
			OnWallEditModeWillLeave();
		}
	}
}
