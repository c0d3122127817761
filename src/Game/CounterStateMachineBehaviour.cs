/*
 * Animator state behaviours for the counter's state machine. The empty state does nothing. The
 * in-use state attaches a CounterProgressViewController contextual behaviour to the counter on
 * entry and removes it on exit, finding the counter component on the animator's object the first
 * time it is entered.
 */
using UnityEngine;
using Belsavel.Core;

namespace Belsavel.Game
{
    public class CounterEmptyStateBehaviour : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
    }

    public class CounterInUseStateBehaviour : StateMachineBehaviour
    {
        CounterCellBehaviour _counterBehaviour;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_counterBehaviour == null)
            {
                _counterBehaviour = animator.gameObject.GetRequiredComponent<CounterCellBehaviour>();
            }
            ContextualCellBehaviour.AddContextualCellBehaviour<CounterProgressViewController>(_counterBehaviour);
        }
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ContextualCellBehaviour.RemoveContextualCellBehaviour<CounterProgressViewController>(_counterBehaviour);
        }
    }
}
