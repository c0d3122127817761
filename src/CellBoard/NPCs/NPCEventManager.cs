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

		public static void PauseNavigation()
		{
			NPCNavigationPaused();
		}

		public static void ResumeNavigation()
		{
			NPCNavigationResumed();
		}
	}
}
