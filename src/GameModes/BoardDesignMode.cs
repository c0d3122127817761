using System;

namespace Belsavel.GameModes
{
	/// <summary>
	/// Designing the board from the shop: a tap on an item takes it up for editing.
	/// </summary>
	public class BoardDesignMode : GameMode<BoardDesignMode>
	{
		public static event Action OnBoardDesignModeEntered = delegate {};
		public static event Action OnBoardDesignModeWillLeave = delegate {};

		protected override void DidEnter()
		{
			OnBoardDesignModeEntered();
		}

		protected override void WillLeave()
		{
			OnBoardDesignModeWillLeave();
		}
	}
}
