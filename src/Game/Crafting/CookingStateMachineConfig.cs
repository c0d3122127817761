using UnityEngine;

using Belsavel.Core;

namespace Belsavel.Game.Crafting
{
    public class CookingStateMachineConfig : MonoBehaviour
    {
        /// <summary>
        /// Each component makes its own default data asset when it is first applied, unless one is
        /// assigned in the inspector.
        /// </summary>
        public CookingStateMachineData data;

        public CookingStateMachineConfig() { }

        /// <summary>
        /// Pushes the data into every CookingStateMachineBehaviour on the animator through
        /// IConfigurable.
        /// </summary>
        public void Apply(Animator animator)
        {
            if (data == null)
            {
                data = ScriptableObject.CreateInstance<CookingStateMachineData>();
            }
            foreach (IConfigurable<CookingStateMachineData> behaviour in animator.GetBehaviours<CookingStateMachineBehaviour>())
            {
                behaviour.Configure(data);
            }
        }
    }
}
