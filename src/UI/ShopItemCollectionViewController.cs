/*
 * Lists the chosen category's items in a collection view, one ShopItemCell each. The controller
 * hooks itself in as data provider and element subscriber once, at construction.
 * RefreshShopItemList swaps the item list and reloads, and Cleanup reloads with an empty list so
 * that all the cells go. Each cell shows the item's thumbnail, name, price and currency, its
 * unlock level when locked, how many are in storage, and whether it is new. A tapped cell goes to
 * the shop controller, unless the item is locked and not owned, in which case a message with the
 * unlock level shows instead.
 */
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.UI
{
	public class ShopItemCollectionView : MonoBehaviour
	{
		[SerializeField]
		private CollectionView _collectionView;

		public CollectionView CollectionView
		{
			get { return _collectionView; }
		}
	}

	public class ShopItemCell : MonoBehaviour, ICollectionViewElement
	{
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private FontController _costLabel;
		[SerializeField]
		private Image _currencyIcon;
		[SerializeField]
		private FontController _lockedLabel;
		[SerializeField]
		private FontController _ownedLabel;
		[SerializeField]
		private GameObject _newBadge;
		[SerializeField]
		private GameObject _highlightArrow;

		private ShopItemCollectionViewController _controller;
		private AppItemMessage _item;

		public int Index { get; set; }

		/// <summary>
		/// Its price, or, locked, the level that unlocks it; how many the player keeps in storage.
		/// </summary>
		public void Configure(ShopItemCollectionViewController controller, AppItemMessage item, bool highlighted)
		{
			_controller = controller;
			_item = item;
			_thumbnail.AsyncLoadSprite(item.CellBoardItem.thumbnail);
			_nameLabel.text = item.BaseItem.name;
			_costLabel.text = item.GetCurrencyCost().ToString();
			// Cash items get the coin icon; any other currency type gets the gem icon.
			_currencyIcon.AsyncLoadSprite(item.GetCurrencyType() == CurrencyManager.CurrencyType.CASH ? "icon_coin_small.png" : "icon_gem_small.png");
			// The locked text is always filled in; only its visibility follows IsUnlocked.
			_lockedLabel.text = string.Format(AppSharedStrings.ItemLockedLevelString, item.MinLevel);
			_lockedLabel.gameObject.SetActive(!item.IsUnlocked);
			var owned = BoardStorageManager.Instance.GetNumberInStorage(item.ItemId);
			_ownedLabel.text = owned.ToString();
			// The owned count hides at zero.
			_ownedLabel.gameObject.SetActive(owned > 0);
			_newBadge.SetActive(item.IsNewInStore);
			_highlightArrow.SetActive(highlighted);
		}

		/// <summary>
		/// A locked item the player does not own says the level that unlocks it.
		/// </summary>
		public void OnTapped()
		{
			// An owned item goes through even while locked; only locked items with none in storage
			// stop here.
			if (!_item.IsUnlocked && !BoardStorageManager.Instance.HasItem(_item.ItemId))
			{
				MessageViewController.Present(new MessageViewController(_item.BaseItem.name, string.Format(AppSharedStrings.ItemLockedMessageFormat, _item.BaseItem.name, _item.MinLevel)), ViewPresentation.Immediate);
				return;
			}
			_controller.OnItemTapped(_item.ItemId);
		}
	}

	/// <summary>
	/// The chosen category's items, one cell each, the first shown one pointed at when the shop asks.
	/// </summary>
	public class ShopItemCollectionViewController : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		private const string kCellPrefab = "ShopItemCell";

		private readonly ShopItemCollectionView _view;
		private readonly ShopViewController _shopViewController;
		private List<AppItemMessage> _items = new List<AppItemMessage>();

		public ShopItemCollectionViewController(ShopItemCollectionView view, ShopViewController shopViewController)
		{
			_view = view;
			_shopViewController = shopViewController;
			_view.CollectionView.DataProvider = this;
			_view.CollectionView.ElementCallbackSubscriber = this;
		}

		public void RefreshShopItemList(List<AppItemMessage> items)
		{
			_items = items;
			_view.CollectionView.ReloadData();
		}

		public void RefreshElementWithItemId(int itemId)
		{
			// Reloads the whole view, so every cell, not only the one with that id, is set up
			// again.
			_view.CollectionView.ReloadData();
		}

		public void Cleanup()
		{
			// An empty list makes GetElementsCount zero, so ReloadData cleans up and destroys
			// every cell.
			_items = new List<AppItemMessage>();
			_view.CollectionView.ReloadData();
		}

		public void OnItemTapped(int itemId)
		{
			_shopViewController.OnItemTapped(itemId);
		}

		public int GetElementsCount()
		{
			return _items.Count;
		}

		public string GetElementName(int index)
		{
			return kCellPrefab;
		}

		public string GetStandinName(int index)
		{
			return kCellPrefab;
		}

		public Size GetElementSize(int index)
		{
			// Fixed 140 by 180 cells that do not flex.
			return new Size(140, 180);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(140, 180);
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
			// The arrow goes only on the cell whose index equals the shop's InitialItemIndex, and
			// only while ShowHighlightArrow is set; for example, an InitialItemIndex of 2 marks
			// the third cell.
			var highlighted = _shopViewController.ShowHighlightArrow && element.Index == _shopViewController.InitialItemIndex;
			((ShopItemCell)element).Configure(this, _items[element.Index], highlighted);
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
		}
	}
}
