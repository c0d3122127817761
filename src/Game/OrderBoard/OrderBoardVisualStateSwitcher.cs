/*
 * Keeps exactly one of a list of objects visible to match the order board's state. It starts from
 * the manager's current state on Awake and follows its state-updated event until destroyed.
 */
using UnityEngine;

namespace Belsavel.Game.OrderBoard
{
    public class OrderBoardVisualStateSwitcher : MonoBehaviour
    {
        [HideInInspector]
        public GameObject[] gameObjectsForState = new GameObject[0];


        public OrderBoardState CurrentState { get; private set; }


        void Awake()
        {
            var currentState = Singleton<OrderBoardManager>.Instance.GetCurrentState();
            SetState(currentState);
            OrderBoardManager.OrderBoardStateUpdated += this.HandleOrderBoardStateUpdated;
        }

        void OnDestroy()
        {
            OrderBoardManager.OrderBoardStateUpdated -= this.HandleOrderBoardStateUpdated;
        }

        private void HandleOrderBoardStateUpdated(OrderBoardState state)
        {
            SetState(state);
        }

        public void SetState(OrderBoardState state)
        {
            CurrentState = state;

            for (int i = 0; i < gameObjectsForState.Length; i++)
            {
                // The array is indexed by the enum's integer value: state 2 activates only element
                // 2, and a value past the end hides all.
                bool show = i == (int)state;
                gameObjectsForState[i].SetActive(show);
            }
        }
    }
}
