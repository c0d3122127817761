/*
 * Hosts the neighbor slider's collection view. Configure makes the controller both its data
 * provider and its element callback subscriber and hides the failure panel. Refresh reloads the
 * cells from the controller, and the close and add-friends buttons forward to it.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class NeighborView : MonoBehaviour, IConfigurable<NeighborViewController> {
		[SerializeField]
		GameObject _collectionContainer;
		[SerializeField]
		GameObject _connectionFailedView;

		CollectionView _collectionView;
		NeighborViewController _controller;

		void Awake () {
			_collectionView = _collectionContainer.gameObject.GetComponent<CollectionView>();
		}

		/// <summary>
		/// Relies on Awake having already found the collection view.
		/// </summary>
		public void Configure (NeighborViewController controller) {
			_controller = controller;
			_collectionView.ElementCallbackSubscriber = _controller;
			_collectionView.DataProvider = _controller;
			_connectionFailedView.SetActive(false);
		}

		public void ShowFailedView () {
			_connectionFailedView.SetActive(true);
		}

		public void Refresh () {
			_collectionView.ReloadData();
		}

		public void OnClosePressed () {
			_controller.CloseSlider();
		}

		public void OnAddFriendsPressed () {
			_controller.ShowAddsFriend();
		}
	}
}
