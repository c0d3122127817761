/*
 * Tutorial step that opens the cooking dialog for a cell so that only one craft can be selected.
 * LoadFromMessage reads the craft ID, the cell and the dialog settings. OnActionStarted resolves
 * the cell's cooking behaviour and checks that the craft exists. It then builds the unlocked craft
 * list with every other craft disabled, presents the view immediately and starts the dialog's
 * auto-advance timer. Loading counts as finished once the view is shown, and the exit condition
 * comes from the dialog info.
 */
using UnityEngine;
using System.Collections.Generic;

using Belsavel.CellBoard;
using Belsavel.Tutorials.Actions;
using Belsavel.UI;


namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionShowCookingDialog : Belsavel.Tutorials.TutorialAction, Belsavel.Tutorials.ITutorialActionDialogDataSource
	{
		/// <summary>
		/// 0 when the message carries no craft info.
		/// </summary>
		protected int 									_craftId				= 0;
		
		private Belsavel.Tutorials.TutorialActionCellInfo		_cellInfo;
		private Belsavel.Tutorials.TutorialActionDialogInfo	_dialogInfo;

		protected CookingCellBehaviour 					_cookingBehaviour;
		protected CookingViewController					_cookingViewController;
		
		#region View Hooks
		public override void OnActionStarted ()
		{
			var cell = _cellInfo.GetCell();
			if (cell == null)
			{
				return;
			}
			
			_cookingBehaviour = cell.GetComponent<CookingCellBehaviour>();
			if (_cookingBehaviour == null)
			{
				return;
			}
			
			// Only checks that the craft exists; a missing craft stops the step before any view is
			// created.
			AppCraftMessage craft = Singleton<AppCraftList>.Instance.LoadById(_craftId);
			if (craft == null)
			{
				return;
			}
			
			List<AppCraftMessage> craftList 			= MakeTutorialCraftList(_cookingBehaviour);
			// −1 when the target craft is not among the unlocked crafts.
			int initialCraftIndex						= craftList.FindIndex((AppCraftMessage craftMsg) => {return craftMsg.BaseCraft.craftId == _craftId;});
			
			_cookingViewController                      = new CookingViewController(craftList, _cellInfo.CellId, _cookingBehaviour.CookingApplianceItemMessage, initialCraftIndex, false);
			CookingViewController.Present(_cookingViewController, ViewPresentation.Immediate);
			
			// The timer starts only after the view has been presented.
			_dialogInfo.StartAutoAdvanceTimer();
		}

		public override void OnActionEnded ()
		{		
		}
		
		#endregion
		
		#region Tutorial Action hooks
		public override bool IsExitConditionMet ()
		{
			return _dialogInfo.IsExitConditionMet();
		}
		#endregion
		
		#region Action interface overrides
		public override bool IsFinishedLoading ()
		{
			return _cookingViewController.IsViewShown;
		}

		public override void LoadFromMessage(Belsavel.Tutorials.TutorialActionMessage message)
		{
			_craftId 		= message.craftInfo == null ? 0 : message.craftInfo.craftId;
			_cellInfo 		= new Belsavel.Tutorials.TutorialActionCellInfo(message);
			_dialogInfo		= new Belsavel.Tutorials.TutorialActionDialogInfo(message, this);
			
			// Fields are set before the base class loads the rest of the message.
			base.LoadFromMessage(message);
		}
		#endregion


		/// <summary>
		/// Accepts a start only for the tutorial's own craft ID.
		/// </summary>
		private bool OnStartCraftPressed(int craftId)
		{
			if (craftId == _craftId)
			{
				return true;
			}

			return false;
		}

		private void OnLearnCraftPressed(int craftId, System.Action successAction)
		{


		}
		
		/// <summary>
		/// Locked crafts are skipped, and only the cloned messages get their selection disabled, so
		/// the entries obtained from ApplianceCraftList are not modified here.
		/// </summary>
		private List<AppCraftMessage> MakeTutorialCraftList(CookingCellBehaviour cookingBehaviour)
		{
			var appCraftList	= Singleton<ApplianceCraftList>.Instance.GetCraftListForApplianceType(cookingBehaviour.GetApplianceType());
			var tutorialCraftList = new List<AppCraftMessage>();
			
			foreach (AppCraftMessage craft in appCraftList)
			{
				if (!craft.IsUnlocked()) { continue; }
				AppCraftMessage clonedMsg = craft.Clone();
				if (craft.BaseCraft.craftId != _craftId)
				{
					clonedMsg.IsSelectionEnabled = false;
				}
				tutorialCraftList.Add(clonedMsg);
			}
			
			return tutorialCraftList;
		}

		#region protected/private properties
		public bool IsViewShown { get { return _cookingViewController.IsViewShown; } }
    	public bool IsViewDismissed { get { return _cookingViewController.IsViewDismissed; } }
		#endregion
	}
}
