/*
 * Base for grocer animator state behaviours: it holds the shop reference and raises StateEntered
 * with the concrete subclass type on state entry.
 */
using System;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.Grocer
{
	public class GrocerStateMachineBehaviour : StateMachineBehaviour
	{
		public GrocerShopBehaviour Grocer { get; set; }

		/// <summary>
		/// The empty delegate lets the event be raised with no subscribers.
		/// </summary>
		public event Action<Type> StateEntered = delegate {};

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			StateEntered(this.GetType());
		}
	}
}
