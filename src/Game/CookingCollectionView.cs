/*
 * Binds the CollectionView on the same GameObject to a CookingCollectionViewController, which acts
 * as both its data provider and its element callback subscriber. Configure must run after Awake
 * has fetched that component. It sets single selection with no deselection at the controller's
 * selected craft index, then reloads. After each layout the view moves to the selected index, or
 * to index 0 when the index is -1, unless the last Refresh passed animated as false.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	public class CookingCollectionView : MonoBehaviour, IConfigurable<CookingCollectionViewController>, ICollectionViewCallbackSubscriber
	{
		#region Variables
		
		private CollectionView _collectionView = null;
		private CookingCollectionViewController _controller = null;
		
		/// <summary>
		/// Starts true so the first layout after Configure moves to the selection.
		/// </summary>
		private bool _scrollToSelected = true;
		#endregion
		#region MonoBehaviour
		private void Awake()
		{
			_collectionView = this.gameObject.GetComponent<CollectionView>();
		}
		
		#endregion
		#region IConfigurable
		public void Configure(CookingCollectionViewController controller)
		{
			_controller = controller;
			_collectionView.ElementCallbackSubscriber = _controller;
			_collectionView.DataProvider = _controller;
			
			_collectionView.ElementSelector.AllowDeselection = false;
			_collectionView.ElementSelector.AllowMultiselection = false;
			_collectionView.ElementSelector.SelectedIndex = _controller.SelectedCraftIndex;
			
			_collectionView.ReloadData();
		}
		
		#endregion
		#region ICollectionViewCallbackSubscriber
		public void OnCollectionLayoutComplete(ICollectionView collectionView)
		{
			if (!_scrollToSelected)
			{
				return;
			}
			
			if (_controller.SelectedCraftIndex != -1)
			{
				_collectionView.SpatialHandler.MoveToIndex(_controller.SelectedCraftIndex, 0f, 0f, false);
			}
			else
			{
				_collectionView.SpatialHandler.MoveToIndex(0, 0f, 0f, false);
			}
		}
		#endregion
		#region Public API
		public void Refresh(bool animated = true)
		{
			_scrollToSelected = animated;
			_collectionView.ReloadData();
		}
		#endregion
	}
}
