using Belsavel.Game;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// The shop slider: its categories above its items; it slides into its edit pose while an item
	/// is placed or the camera moves.
	/// </summary>
	public class ShopView : MonoBehaviour
	{
		[SerializeField]
		private ShopCategoryCollectionView _categoryCollectionView;
		[SerializeField]
		private ShopItemCollectionView _itemCollectionView;

		private ShopViewController _controller;

		public void Configure(ShopViewController controller)
		{
			_controller = controller;
			controller.PresentCategoryCollectionViewController(_categoryCollectionView);
			controller.PresentItemCollectionViewController(_itemCollectionView);
		}

		public void DoViewEdit()
		{
			GetComponent<ShopViewAnimatorEditHideDelegate>().BeginViewEdit();
		}

		public void DoViewIdle()
		{
			GetComponent<ShopViewAnimatorEditHideDelegate>().BeginViewIdle();
		}

		public void OnClosePressed()
		{
			_controller.CloseSlider();
		}
	}
}
