/*
 * Tutorial step that presents a new level-up dialog immediately when it starts and closes that
 * dialog when it ends. Loading counts as finished once the view is shown. The exit condition comes
 * from dialog info built in LoadFromMessage.
 */
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Core.GameContext;
using Belsavel.CellBoard;
using UnityEngine;
using Belsavel.Game;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionShowLevelUpDialog : Belsavel.Tutorials.TutorialAction, Belsavel.Tutorials.ITutorialActionDialogDataSource
	{
		private Belsavel.Tutorials.TutorialActionDialogInfo		_tutorialActionDialogInfo;
		/// <summary>
		/// Stays null until OnActionStarted, so the view properties and IsFinishedLoading need the
		/// step to have started.
		/// </summary>
		private LevelUpViewController 							_levelUpViewController	= null;

		public bool  IsViewShown      { get { return _levelUpViewController.IsViewShown; } }
		public bool  IsViewDismissed  { get { return _levelUpViewController.IsViewDismissed; } }

		public override void OnActionStarted()
		{
			_levelUpViewController = new LevelUpViewController();
			LevelUpViewController.Present(_levelUpViewController, ViewPresentation.Immediate);
		}

		public override void OnActionEnded()
		{
			_levelUpViewController.CloseDialog();
		}
	
		public override bool IsExitConditionMet ()
		{
			return _tutorialActionDialogInfo.IsExitConditionMet();
		}

		public override bool IsFinishedLoading()
		{
			return _levelUpViewController.IsViewShown;
		}	

		public override void LoadFromMessage(Belsavel.Tutorials.TutorialActionMessage message)
		{
			// Passes this step, which exposes the view's shown and dismissed state, to the dialog
			// info.
			_tutorialActionDialogInfo	= new Belsavel.Tutorials.TutorialActionDialogInfo(message, this);

			base.LoadFromMessage(message);
		}
	}
}
