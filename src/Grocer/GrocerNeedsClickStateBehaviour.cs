/*
 * While the grocer waits for a click, an added component finishes the repair on selection; leaving
 * the state spawns the resource-complete particle prefab under the grocer's pivot and removes that
 * component.
 */
using Belsavel.Core;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerNeedsClickStateBehaviour : GrocerStateMachineBehaviour
	{
		const string kParticleSystemPrefabPath = "BundledContent/Particles/particle_prefabs/ResourceCompleteParticles";

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
  		  	animator.gameObject.GetOrAddComponent<FinishRepairingOnSelected>();
			base.OnStateEnter(animator, stateInfo, layerIndex);
		}

		public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
		{
			// Resources.Load returns null for a missing path, which makes Instantiate throw, so
			// the prefab must exist at this path.
			GameObject particleSystem = GameObject.Instantiate(Resources.Load(kParticleSystemPrefabPath)) as GameObject;
			// Passing false keeps the prefab's local transform relative to the pivot instead of
			// its world position.
			particleSystem.transform.SetParent(Grocer.GrocerPivot, false);
  		  	animator.gameObject.RemoveComponent<FinishRepairingOnSelected>();
		}
	}
}
