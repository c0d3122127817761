using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Game.Crafting
{
    public class CookingStateMachineConfig : MonoBehaviour
    {
        /// <summary>
        /// Each component starts with its own default data asset unless one is assigned in the
        /// inspector.
        /// </summary>
        public CookingStateMachineData data = ScriptableObject.CreateInstance<CookingStateMachineData>();

        public CookingStateMachineConfig() { }

        /// <summary>
        /// Pushes the data into every CookingStateMachineBehaviour on the animator through
        /// IConfigurable.
        /// </summary>
        public void Apply(Animator animator)
        {
            foreach (IConfigurable<CookingStateMachineData> behaviour in animator.GetBehaviours<CookingStateMachineBehaviour>())
            {
                behaviour.Configure(data);
            }
        }
    }
}
