/*
 * When a tap on this storage cell ends and the object is not being held, opens the storage view
 * for the cell's StorageCellBehaviour, which Awake caches from the same GameObject.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.InputHandling;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game {
    [RequireComponent(typeof(StorageCellBehaviour))]
    public class ShowStorageOnSelected : MonoBehaviour {
        private StorageCellBehaviour _behaviour;

        private void Awake() {
            _behaviour = gameObject.GetRequiredComponent<StorageCellBehaviour>();
        }

        private void OnObjectTapEnded(TappableObject tappableObject) {
            if (tappableObject.IsHolding) {
                return;
            }
            StorageViewController.Present(new StorageViewController(_behaviour), ViewPresentation.Immediate);
        }
    }
}
