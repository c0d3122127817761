/*
 * Resumes NPC spawning while this tutorial step is active and stops it again when the step ends.
 */
using Belsavel;
using Belsavel.CellBoard.NPCs;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionStartSpawningNPCs : Belsavel.Tutorials.TutorialAction
	{
		public TutorialActionStartSpawningNPCs()
		{}

		public override void OnActionStarted ()
		{
			NPCSpawnPoint.ResumeSpawning();
		}
		
		public override void OnActionEnded ()
		{
			NPCSpawnPoint.StopSpawning();
		}
	}
}
