/*
 * Component for the board design game mode. When a tap ends on an object while BoardDesignMode is
 * active, it switches to EditableItemEditMode with that object's listeners for the new mode. Its
 * mode lifecycle callbacks do nothing.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.GameModes;
using Belsavel.InputHandling;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
    public class BoardDesignModeHandler : MonoBehaviour, IGameModeHandler, IGameModeListener<BoardDesignMode>
    {
        private void BoardDesignModeOnObjectTapEnded (TappableObject tappableObject)
        {
            if (!GameMode.IsActive(typeof(BoardDesignMode)))
                return;

            var listeners = tappableObject.GetComponents<IGameModeListener<EditableItemEditMode>>();
            Singleton<GameModeManager>.Instance.EnableGameMode<EditableItemEditMode>(listeners);
        }

        #region IGameModeHandler implementation
        public void WillEnterGameMode()
        {}
        public void DidEnterGameMode()
        {}

        public void WillReenterGameMode()
        {
        }
        public void DidReenterGameMode()
        {
        }
        public void WillLeaveGameMode ()
        {
        }
        public void DidLeaveGameMode ()
        {
        }
        public bool IsSubscribed
        {
            get; 
            set; 
        }
        #endregion

        /// <summary>
        /// Gives obj a component of this instance's runtime type, so a subclass attaches its own
        /// type rather than this base type.
        /// </summary>
        public void AddHandler(GameObject obj)
        {
            obj.GetOrAddComponent(GetType());
        }
    }
}
