/*
 * Lets subclasses reach the adapter on the same object, which is looked up on each access.
 */
using UnityEngine;

namespace Belsavel.Game
{
	public class AnimatorShowHideDelegate : MonoBehaviour
	{
		protected AnimatorStateMachineAdapter Adapter
		{
			get { return GetComponent<AnimatorStateMachineAdapter>(); }
		}
	}
}
