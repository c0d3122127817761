/*
 * Turns fast simulation off through a static flag while the tutorial action runs, and back on when
 * it ends.
 */
using Belsavel.Tutorials;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionDisableFastSimulation : TutorialAction
	{
		public override void OnActionStarted()
		{
			FastSimulationManager.disabled = true;
		}
		
		public override void OnActionEnded()
		{
			FastSimulationManager.disabled = false;
		}
	}
}
