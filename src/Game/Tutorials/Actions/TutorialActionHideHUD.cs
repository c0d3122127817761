/*
 * Hides the HUD while the tutorial action runs, calling static HUDViewController methods on start
 * and on end.
 */
using Belsavel.Tutorials;
using UnityEngine;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionHideHUD : TutorialAction
	{
		private GameObject _hudView;
		
		public override void OnActionStarted()
		{
			HUDViewController.Hide();
		}
		
		public override void OnActionEnded()
		{
			HUDViewController.Unhide();
		}
	}
}
