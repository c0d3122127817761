using System;

namespace Belsavel.GameModes
{
	/// <summary>
	/// Choosing a floor tile for the floor item picked in the shop; only the ground takes taps.
	/// </summary>
	public class GroundEditMode : GameMode<GroundEditMode>
	{
		public static event Action OnGroundEditModeEntered = delegate {};
		public static event Action OnGroundEditModeWillLeave = delegate {};

		/// <summary>
		/// The floor item that the ground takes.
		/// </summary>
		public static int ItemId { get; set; }

		protected override void DidEnter()
		{
			OnGroundEditModeEntered();
		}

		protected override void WillLeave()
		{
			OnGroundEditModeWillLeave();
		}
	}
}
