/*
 * Wraps the CollectionView on the same GameObject for the social screens. It takes the data
 * provider and element subscriber from an ISocialItemCollectionViewDataSource and forwards full
 * and single-index reloads.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;


namespace Belsavel.Social {

    public class SocialItemCollectionView : MonoBehaviour, IConfigurable<ISocialItemCollectionViewDataSource> {
        private CollectionView _collectionView;

        private void Awake() {
            _collectionView = gameObject.GetComponent<CollectionView>();
        }

        /// <summary>
        /// Only assigns the provider and subscriber; rows appear after ReloadData is called.
        /// </summary>
        public void Configure(ISocialItemCollectionViewDataSource dataSource) {
            _collectionView.ElementCallbackSubscriber = dataSource.CollectionElementCallbackSubscriber;
            _collectionView.DataProvider = dataSource.CollectionViewDataProvider;
        }

        public void ReloadData() {
            _collectionView.ReloadData();
        }

        public void ReloadIndex(int index) {
            _collectionView.ReloadIndex(index);
        }
    }
}
