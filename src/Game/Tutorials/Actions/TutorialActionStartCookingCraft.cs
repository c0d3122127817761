/*
 * Tutorial step that unlocks a craft through DiscoveryManager and then hands its whole lifecycle
 * to a generic start-craft action loaded from the same message. Start, end, exit and loading
 * checks all forward to that inner action.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.UI;
using Belsavel.CellBoard.NPCs;

namespace Belsavel.Game.Tutorials.Actions
{
	public class TutorialActionStartCookingCraft : Belsavel.Tutorials.TutorialAction
	{
		protected int 										_craftId				= 0;
		/// <summary>
		/// Starts as a null-object action, so lifecycle calls made before LoadFromMessage do
		/// nothing.
		/// </summary>
		private Belsavel.Tutorials.ITutorialAction 			_startCraftAction 		= new Belsavel.Tutorials.NullTutorialAction();
		
		public override void OnActionStarted ()
		{
			// The craft is unlocked before the inner action starts.
			Singleton<DiscoveryManager>.Instance.UnlockCraft(_craftId);
			_startCraftAction.OnActionStarted();
		}
		
		public override void OnActionEnded ()
		{
			_startCraftAction.OnActionEnded();
		}
		
		public override bool IsExitConditionMet ()
		{
			return _startCraftAction.IsExitConditionMet();
		}
		
		public override bool IsFinishedLoading ()
		{
			return _startCraftAction.IsFinishedLoading();
		}
		
		public override void LoadFromMessage(Belsavel.Tutorials.TutorialActionMessage message)
		{
			// 0 when the message carries no craft info.
			_craftId = message.craftInfo == null ? 0 : message.craftInfo.craftId;

			_startCraftAction					= new Belsavel.Tutorials.Actions.TutorialActionStartCraft();
			_startCraftAction.LoadFromMessage(message);
			
			base.LoadFromMessage(message);
		}
	}
}
