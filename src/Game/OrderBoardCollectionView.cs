/*
 * Wires a collection view component on the same object to the order board collection controller,
 * allowing one selected element that cannot be deselected. It also stops the scroll rect while an
 * element animates.
 */
using UnityEngine;
using Belsavel.UI;
using Belsavel.Core;
using UnityEngine.UI;

namespace Belsavel.Game
{
    public class OrderBoardCollectionView : MonoBehaviour, IConfigurable<OrderBoardCollectionViewController>
    {
        [SerializeField]
        private ICollectionView _collectionView;

        [SerializeField]
        private ScrollRect _scrollRect;

        private void Awake()
        {
            // Takes the component from this object, replacing any serialized value; Configure
            // depends on it.
            _collectionView = this.gameObject.GetComponent<ICollectionView>();
        }

        public void Configure(OrderBoardCollectionViewController controller)
        {
            _collectionView.ElementCallbackSubscriber = controller;
            _collectionView.DataProvider = controller;
            _collectionView.ElementSelector.AllowDeselection = false;
            _collectionView.ElementSelector.AllowMultiselection = false;

            _collectionView.ReloadData();
        }

        public void OnElementAnimationStateChanged(bool isAnimating)
        {
            _scrollRect.enabled = !isAnimating;
        }
    }
}
