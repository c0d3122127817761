/*
 * Links a StorageCollectionViewController to the ICollectionView found on the same GameObject. The
 * controller serves as both data provider and element callback subscriber, and configuring
 * triggers a full reload.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Belsavel.Game {

    public class StorageCollectionView : MonoBehaviour, IConfigurable<StorageCollectionViewController> {
        private ICollectionView _collectionView;
        [SerializeField]
        private GridLayoutGroup _layout;

        public GridLayoutGroup Layout { get { return _layout; } }

        private void Awake() {
            // Configure dereferences this, so the GameObject must carry an ICollectionView
            // component before Configure is called.
            _collectionView = gameObject.GetComponent<ICollectionView>();
        }

        public void Configure(StorageCollectionViewController controller) {
            _collectionView.ElementCallbackSubscriber = controller;
            _collectionView.DataProvider = controller;
            _collectionView.ReloadData();
        }
    }
}
