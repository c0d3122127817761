/*
 * On entering the fully built sub-state machine, this adds the popup-on-select component and tells
 * the shop it is built; on leaving, it removes the component.
 */
using Belsavel.Game;
using Belsavel.Core;
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerIsFullyBuiltStateBehaviour : GrocerStateMachineBehaviour
	{
		public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
			animator.gameObject.GetOrAddComponent<ShowGrocerPopupOnSelected>();
			animator.GetComponent<GrocerShopBehaviour>().OnIsFullyBuilt();
			// State machine entry does not run OnStateEnter itself, so it is called here to raise
			// StateEntered, with a default state info and layer 0.
			OnStateEnter(animator, new AnimatorStateInfo(), 0);
		}

		public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
			animator.gameObject.RemoveComponent<ShowGrocerPopupOnSelected>();
		}
	}
}
