/*
 * Shows the shop's categories in a collection view, one cell per category. Each cell names its
 * category, counts that category's items that are new in the store, and marks the category the
 * shop has chosen. The controller is both the view's data provider and its element subscriber, and
 * ReloadData hooks it in before reloading. A tapped cell passes its index to the controller, which
 * tells the shop and then reloads, so every cell is set up again against the shop's new choice.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.UI
{
	public class ShopCategoryCollectionView : MonoBehaviour
	{
		[SerializeField]
		private CollectionView _collectionView;

		public CollectionView CollectionView
		{
			get { return _collectionView; }
		}
	}

	public class ShopCategoryCell : MonoBehaviour, ICollectionViewElement
	{
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private FontController _newCountLabel;
		[SerializeField]
		private GameObject _selected;

		private ShopCategoryCollectionViewController _controller;

		public int Index { get; set; }

		public void Configure(ShopCategoryCollectionViewController controller, string name, int newCount, bool selected)
		{
			_controller = controller;
			_nameLabel.text = name;
			_newCountLabel.text = newCount.ToString();
			// The count shows only when some item is new; at zero it hides.
			_newCountLabel.gameObject.SetActive(newCount > 0);
			_selected.SetActive(selected);
		}

		public void OnTapped()
		{
			_controller.OnCategoryTapped(Index);
		}
	}

	/// <summary>
	/// The shop's categories, each with how many of its items are new, the chosen one marked.
	/// </summary>
	public class ShopCategoryCollectionViewController : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		private const string kCellPrefab = "ShopCategoryCell";

		private readonly ShopCategoryCollectionView _view;
		private readonly List<AppCategorySlotMessage> _categories;
		private readonly ShopViewController _shopViewController;

		public ShopCategoryCollectionViewController(ShopCategoryCollectionView view, List<AppCategorySlotMessage> categories, ShopViewController shopViewController)
		{
			_view = view;
			_categories = categories;
			_shopViewController = shopViewController;
		}

		public void ReloadData()
		{
			_view.CollectionView.DataProvider = this;
			_view.CollectionView.ElementCallbackSubscriber = this;
			_view.CollectionView.ReloadData();
		}

		public void OnCategoryTapped(int index)
		{
			_shopViewController.OnCategoryTapped(index);
			// Reloading after the shop has taken the tap lets OnSetupElement read the new
			// SelectedCategoryIndex for every cell.
			ReloadData();
		}

		public int GetElementsCount()
		{
			return _categories.Count;
		}

		public string GetElementName(int index)
		{
			return kCellPrefab;
		}

		public string GetStandinName(int index)
		{
			return kCellPrefab;
		}

		/// <summary>
		/// Every cell is a fixed 160 by 60, with no flexible width or height.
		/// </summary>
		public Size GetElementSize(int index)
		{
			return new Size(160, 60);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(160, 60);
		}

		public int GetElementFlexibleWidth(int index)
		{
			return 0;
		}

		public int GetElementFlexibleHeight(int index)
		{
			return 0;
		}

		public void OnSetupElement(ICollectionViewElement element)
		{
			// The element's index serves both as the category slot for the new-item count and as
			// the index into _categories.
			var newCount = AppCategorySlotList.Instance.GetShopItemsForCategorySlot(element.Index).Count(item => item.IsNewInStore);
			((ShopCategoryCell)element).Configure(this, _categories[element.Index].Name, newCount, element.Index == _shopViewController.SelectedCategoryIndex);
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
		}
	}
}
