/*
 * While the grocer is locked, selecting it shows a locked dialog, and each user level change
 * checks whether the grocer has become unlocked and, if so, fires the animator's
 * IsUnderConstruction trigger.
 */
using Belsavel.Core;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerIsLockedStateBehaviour : GrocerStateMachineBehaviour 
	{
		/// <summary>
		/// Stored on entry because the level-change handler receives only the level and still needs
		/// the animator to fire the trigger.
		/// </summary>
		Animator _animator;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_animator = animator;
			animator.gameObject.GetOrAddComponent<ShowLockedDialogOnSelected>();
			UserLevelManager.OnUserLevelChanged += OnUserLevelChanged;
			base.OnStateEnter(animator, stateInfo, layerIndex);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
		{
			animator.gameObject.RemoveComponent<ShowLockedDialogOnSelected>();
			UserLevelManager.OnUserLevelChanged -= OnUserLevelChanged;
		}

		/// <summary>
		/// Also unsubscribes from the static event here, so no handler stays registered after
		/// destruction even if OnStateExit never ran.
		/// </summary>
		void OnDestroy()
		{
			UserLevelManager.OnUserLevelChanged -= OnUserLevelChanged;
		}

		void OnUserLevelChanged(int level)
		{
			if (Grocer.IsUnlocked)
			{
				_animator.SetTrigger("IsUnderConstruction");
			}
		}
	}
}
