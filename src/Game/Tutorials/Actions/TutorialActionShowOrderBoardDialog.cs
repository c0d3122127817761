/*
 * Presents a new order board dialog immediately when the step starts and dismisses it when the
 * step ends. OnActionEnded uses the controller created in OnActionStarted, so start must run
 * first.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.UI;
using Belsavel.CellBoard.NPCs;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionShowOrderBoardDialog : Belsavel.Tutorials.TutorialAction
	{
		private OrderBoardViewController	_orderBoardViewController;

		public override void OnActionStarted ()
		{
			_orderBoardViewController = new OrderBoardViewController();
			OrderBoardViewController.Present(_orderBoardViewController, ViewPresentation.Immediate);
		}

		public override void OnActionEnded ()
		{
			_orderBoardViewController.Dismiss();
		}
	}
}
