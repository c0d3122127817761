/*
 * Stops NPC spawning while this tutorial step is active and resumes it when the step ends.
 */
using Belsavel;
using Belsavel.CellBoard.NPCs;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionStopSpawningNPCs : Belsavel.Tutorials.TutorialAction
	{
		public TutorialActionStopSpawningNPCs()
		{}

		public override void OnActionStarted ()
		{
			NPCSpawnPoint.StopSpawning();
		}
		
		public override void OnActionEnded ()
		{
			NPCSpawnPoint.ResumeSpawning();
		}
	}
}
