namespace Belsavel.Game
{
    using System;
    using UnityEngine;
    using Belsavel.Core;
    using Belsavel.UI;
    
    
    /// <summary>
    /// Secondary view of StorageFullViewController.
    ///
    /// </summary>
    public class StorageFullView : MonoBehaviour, IConfigurable<StorageFullViewController>, IViewEventSubscriber, IViewDismissSubscriber
    {
        
        /// <summary>
        /// StorageFullViewController that created and configured the view.
        ///
        /// </summary>
        private StorageFullViewController _controller;
        
        private void Awake()
        {
            // Subscribing in Awake registers the view before it is first shown, so the dismiss
            // callback is never missed.
            this.GetRequiredComponent<ViewShowHideHelper>().Subscribe(this);
        }
        
        private void OnDestroy()
        {
            // Must be the same helper subscribed in Awake; unsubscribing here stops dismiss
            // callbacks reaching a destroyed view.
            this.GetRequiredComponent<ViewShowHideHelper>().Unsubscribe(this);
        }
        
        /// <summary>
        /// Called by the controller to configure the view.
        ///
        /// </summary>
        public void Configure(StorageFullViewController controller)
        {
            this._controller = controller;
        }
        
        /// <summary>
        /// View dismiss callback. Clears its controller association.
        ///
        /// </summary>
        public void OnViewDismiss(GameObject view)
        {
            // After dismiss the view holds no controller, so a button tap arriving later throws a
            // null reference in the tap callbacks.
            this._controller = null;
        }

        /// <summary>
        /// Callback for when the upgrade button is tapped.
        ///
        /// </summary>
        public void OnUpgradeTapped()
        {
            // Requires Configure to have run since the last dismiss; the controller is not
            // null-checked.
            this._controller.OnUpgradeTapped();
        }
        
        /// <summary>
        /// Callback for the close button on the slider.
        ///
        /// </summary>
        public void OnCloseSlider()
        {
            this._controller.CloseSlider();
        }
    }
}
