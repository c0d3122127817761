/*
 * While the grocer is under construction, a component that shows the repair dialog on selection is
 * attached, and it is removed on exit; entry also raises the base StateEntered event.
 */
using Belsavel.Game;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerIsUnderConstructionStateBehaviour : GrocerStateMachineBehaviour
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.gameObject.GetOrAddComponent<ShowRepairDialogOnSelected>();
			base.OnStateEnter(animator, stateInfo, layerIndex);
		}
		
		public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
		{
			animator.gameObject.RemoveComponent<ShowRepairDialogOnSelected>();
		}
	}
}
