using System;

namespace Belsavel.CellBoard.NPCs
{
	/// <summary>
	/// Pauses and resumes every NPC's walking, such as while a dialog covers the board.
	/// </summary>
	public static class NPCEventManager
	{
		public static event Action NPCNavigationPaused = delegate {};
		public static event Action NPCNavigationResumed = delegate {};

		/// <summary>
		/// While paused, such as under a dialog, NPCs stand still.
		/// </summary>
		public static bool IsNavigationPaused { get; private set; }

		public static void PauseNavigation()
		{
			IsNavigationPaused = true;
			NPCNavigationPaused();
		}

		public static void ResumeNavigation()
		{
			IsNavigationPaused = false;
			NPCNavigationResumed();
		}
	}
}
