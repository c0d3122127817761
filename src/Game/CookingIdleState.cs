/*
 * Adds ShowCookingDialogOnSelected to the craft cell's game object on entering the idle animator
 * state, and removes it on exit.
 */
using Belsavel.Core;
using UnityEngine;
using Belsavel.Crafting;

namespace Belsavel.Game
{
	public class CookingIdleState : CraftStateMachineBehaviour 
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CraftCellBehaviour.gameObject.AddComponent<ShowCookingDialogOnSelected>();
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			CraftCellBehaviour.gameObject.RemoveComponent<ShowCookingDialogOnSelected>();
		}
	}
}
