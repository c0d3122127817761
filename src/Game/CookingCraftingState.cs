/*
 * Attaches a CraftingProgressViewController to the craft cell as a contextual behaviour on
 * entering the crafting animator state, and removes it on exit.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Crafting;

namespace Belsavel.Game
{
	public class CookingCraftingState : CraftStateMachineBehaviour 
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			ContextualCellBehaviour.AddContextualCellBehaviour<CraftingProgressViewController>(CraftCellBehaviour);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			ContextualCellBehaviour.RemoveContextualCellBehaviour<CraftingProgressViewController>(CraftCellBehaviour);
		}
	}
}
