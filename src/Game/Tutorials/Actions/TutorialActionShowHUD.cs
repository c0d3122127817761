/*
 * Shows the HUD while this tutorial step runs and hides it again when the step ends.
 */
using Belsavel;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionShowHUD : Belsavel.Tutorials.TutorialAction
	{
		private UnityEngine.GameObject _hudView;

		public override void OnActionStarted ()
		{
			HUDViewController.Unhide();
		}

		public override void OnActionEnded ()
		{
			HUDViewController.Hide();
		}
	}
}
