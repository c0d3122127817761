using UnityEngine;
using System;
using Belsavel.InputHandling;

namespace Belsavel.Game
{
        /// <summary>
        /// The workflow is:
        /// 
        ///     #1 added as component of the cell setting the cellBehaviour (Add)
        ///     #2 created
        ///     #3 created a particular contextual view having as input the cell behaviour and validating it from the
        ///             view controller
        ///     #4 present a particular contextual view (using the particular view controller)
        /// 
        /// On #4, also has to be dismissed any already-displayed contextual cell view(so, in this case the logic to 
        /// dismiss a contextual view has its place here, in this code) 
        /// </summary>
        public class ContextualCellBehaviour : MonoBehaviour, ISelectionSubscriber
    {
        /// <summary>
        /// Set only through AddContextualCellBehaviour right after AddComponent; Awake runs inside
        /// AddComponent first, so its reset happens before these are assigned.
        /// </summary>
        private MonoBehaviour _cellBehaviour;
        /// <summary>
        /// Used both to create the controller and to tell apart several of these components on one
        /// game object.
        /// </summary>
        private Type _viewControllerType;

        private IContextualCellViewController _contextualCellViewController;
    
        /// <summary>
        /// Clears any presented controller; the real fields are filled after AddComponent returns,
        /// which happens after this runs.
        /// </summary>
        void Awake()
        {
            _cellBehaviour = null;
            _contextualCellViewController = null;
        }

        /// <summary>
        /// Start runs after the fields are set, so the controller type is known by then.
        /// </summary>
        void Start()
        {
            // if cell is already selected (when created from building process or loaded from DB), show contextual UI
            if (SelectionManager.Instance.IsSelected(gameObject))
            {
                PresentContextualCellView();
            }
        }

        /// <summary>
        /// Destroying the component, by RemoveContextualCellBehaviour or with the cell, must not
        /// leave its panel on screen.
        /// </summary>
        void OnDestroy()
        {
            DismissContextualCellView();
        }

        #region interface
        /// <summary>
        /// The controller type must have a public parameterless constructor, since
        /// PresentContextualCellView builds it with Activator.CreateInstance.
        /// </summary>
        public static void AddContextualCellBehaviour<TContextualCellViewController>(MonoBehaviour cellBehaviour) where TContextualCellViewController : IContextualCellViewController
        {
            ContextualCellBehaviour mbContextualCellBehaviour = cellBehaviour.gameObject.AddComponent<ContextualCellBehaviour>();
            mbContextualCellBehaviour._cellBehaviour = cellBehaviour;
            mbContextualCellBehaviour._viewControllerType = typeof(TContextualCellViewController);
        }

        /// <summary>
        /// Removes only the components whose controller type matches exactly, so other contextual
        /// views on the same cell stay attached.
        /// </summary>
        public static void RemoveContextualCellBehaviour<TContextualCellViewController>(MonoBehaviour cellBehaviour) where TContextualCellViewController : IContextualCellViewController
        {
            Component[] behaviours = cellBehaviour.gameObject.GetComponents(typeof(ContextualCellBehaviour));
            foreach (Component iterationComponent in behaviours)
            {
                ContextualCellBehaviour iterationBehaviour = (ContextualCellBehaviour) iterationComponent;
                if (iterationBehaviour._viewControllerType == typeof(TContextualCellViewController))
                {
                    // Destroy is deferred to the end of the frame; OnDestroy then dismisses the
                    // panel.
                    UnityEngine.Object.Destroy(iterationBehaviour);
                }
            }
        }
        #endregion

        #region ISelectionSubscriber
        public void OnManagedSelection()
        {
            PresentContextualCellView();
        }

        public void OnManagedDeselection()
        {
            DismissContextualCellView();
        }

        /// <summary>
        /// A disabled component reports inactive, so the selection manager can skip it.
        /// </summary>
        public bool IsActive()
        {
            return (this.enabled);
        }
        #endregion

        #region private
        private void PresentContextualCellView()
        {
            // Dismiss first so repeated selection never leaves two panels presented by this
            // component.
            DismissContextualCellView();
            // A new controller is built on every present, so no view state carries over between
            // selections.
            _contextualCellViewController = (IContextualCellViewController)Activator.CreateInstance(_viewControllerType);
            _contextualCellViewController.Configure(_cellBehaviour);
            _contextualCellViewController.Present();
        }

        private void DismissContextualCellView()
        {
            if (_contextualCellViewController != null)
            {
                _contextualCellViewController.Dismiss();
                _contextualCellViewController = null;
            }
        }
        #endregion
    }
}
