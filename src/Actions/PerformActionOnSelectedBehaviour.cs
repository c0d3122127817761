/*
 * Runs its assigned game action when this object is selected and undoes it when it is deselected;
 * with no action set, both events do nothing.
 */
using UnityEngine;
using Belsavel.InputHandling;
using Belsavel.Core;


namespace Belsavel.Actions
{
    public class PerformActionOnSelectedBehaviour : MonoBehaviour, ISelectionSubscriber
    {
       public IGameAction Action { private get; set; }

		public void OnManagedSelection()
		{
			if (Action != null)
			{
				Action.Execute();
			}
		}

		public void OnManagedDeselection()
		{
			if (Action != null)
			{
				Action.Undo();
			}
		}

        /// <summary>
        /// Selection activity follows the component's enabled flag.
        /// </summary>
        public bool IsActive()
        {
            return this.enabled;
        }
    }
}
