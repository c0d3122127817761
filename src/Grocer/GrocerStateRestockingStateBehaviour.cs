/*
 * While restocking, the grocer is asked to update its fully stocked status at most once every five
 * seconds of game time.
 */
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerStateRestockingStateBehaviour : GrocerStateMachineBehaviour
	{
		private const float kSecondsBetweenCheckForStateUpdate = 5.0f;
		/// <summary>
		/// Starts at zero, so if Time.time is already at least five on entry, the first update
		/// checks at once.
		/// </summary>
		private float lastTimeChecked = 0.0f;

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (Time.time - lastTimeChecked < kSecondsBetweenCheckForStateUpdate)
				return;
			lastTimeChecked = Time.time;
			Grocer.UpdateGrocerFullyStocked();
		}
	}
}
