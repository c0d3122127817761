/*
 * Turns off this object's collider when board design mode is entered and turns it back on as that
 * mode is about to end. It hooks those BoardDesignMode events in Awake and drops them in
 * OnDestroy, and it also registers as an EditableItemEditMode listener through the same methods.
 */
using Belsavel.Core;
using Belsavel.GameModes;
using UnityEngine;

namespace Belsavel.Game
{
    /// <summary>
    /// This is so that the board top down camera can zoom since we would otherwise get two MultiFingerDrag at the wrong time.
    /// </summary>
    public class DisableColliderOnDecoration : MonoBehaviour, IGameModeListener<EditableItemEditMode>
    {
        Collider _collider;

        #region Unity Lifetime
        void Awake()
        {
            // Fetched once here; the mode callbacks rely on it being present.
            _collider = this.GetRequiredComponent<Collider>();
            EditableItemEditMode.AddListener(this);
            BoardDesignMode.OnBoardDesignModeEntered += DidEnterGameMode;
            BoardDesignMode.OnBoardDesignModeWillLeave += WillLeaveGameMode;
        }

        void OnDestroy()
        {
            // Removing the listener and the handlers stops the static events from calling into a
            // destroyed component.
            EditableItemEditMode.RemoveListener(this);
            BoardDesignMode.OnBoardDesignModeEntered -= DidEnterGameMode;
            BoardDesignMode.OnBoardDesignModeWillLeave -= WillLeaveGameMode;
        }
        #endregion


        #region IGameModeListener implementation
        public void WillEnterGameMode()
        {}

        public void DidEnterGameMode()
        { 
            _collider.enabled = false;
        }

        public void WillReenterGameMode()
        {}

        public void DidReenterGameMode()
        {}

        public void WillLeaveGameMode()
        { 
            _collider.enabled = true;
        }

        public void DidLeaveGameMode()
        {}

        public bool IsSubscribed
        {
            get; 
            set;
        }
        #endregion
    }
}
