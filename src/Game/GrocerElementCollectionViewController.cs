/*
 * Lists the current grocer shop's ingredients as collection cells. For each cell, OnSetupElement
 * builds the view data from the shop's item at the cell's index. The view's buy press and restock
 * timer index back into the same shop list through this controller, which forwards purchases to
 * the parent. The data is read from the shop at call time, so it reflects whatever shop is current
 * then.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class GrocerElementCollectionItemView : MonoBehaviour, IConfigurable<GrocerElementCollectionItemViewData>, ICollectionViewElement
	{
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private FontController _stockLabel;
		[SerializeField]
		private FontController _priceLabel;
		[SerializeField]
		private GameObject _lockedView;

		private GrocerElementCollectionItemViewData _data;

		/// <summary>
		/// Must be set before Configure, because the restock branch reads it.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// What the shelf has left out of its stock, or, when it is empty, how long until it restocks.
		/// </summary>
		public void Configure(GrocerElementCollectionItemViewData data)
		{
			_data = data;
			var item = AppItemList.Instance.LoadById(data.itemId);
			_thumbnail.AsyncLoadSprite(item.CellBoardItem.thumbnail);
			_priceLabel.text = item.GetCurrencyCost().ToString();
			// With stock, this shows e.g. "3/5"; with none, the label counts down to the next
			// restock instead.
			_stockLabel.text = data.quantityOwned > 0
				? string.Format("{0}/{1}", data.quantityOwned, data.maxStock)
				: string.Format(AppSharedStrings.GrocerRestockTimerString, TimeUtils.FormatShortTimeString(data.controller.SecondsToRestock(Index)));
			_lockedView.SetActive(!data.isUnlocked);
		}

		public void OnBuyPressed()
		{
			// Locked, selection-disabled or empty cells ignore the press, as isEnabled covers all
			// three.
			if (_data.isEnabled)
			{
				_data.controller.Buy(Index);
			}
		}
	}

	/// <summary>
	/// The current shop's ingredients, one cell each; a cell buys its ingredient.
	/// </summary>
	public class GrocerElementCollectionViewController : ICollectionViewDataProvider, ICollectionElementCallbackSubscriber
	{
		private const string kItemPrefab = "GrocerItem";

		private readonly GrocerViewController _parentViewController;

		public GrocerElementCollectionViewController(GrocerViewController parentViewController)
		{
			_parentViewController = parentViewController;
		}

		public void Buy(int index)
		{
			// The index is looked up in whichever shop is current at the time of the press.
			_parentViewController.Buy(_parentViewController.Shop.Items[index]);
		}

		public int SecondsToRestock(int index)
		{
			return _parentViewController.Shop.Items[index].SecondsToRestock;
		}

		public int GetElementsCount()
		{
			return _parentViewController.Shop.Items.Count;
		}

		public string GetElementName(int index)
		{
			return kItemPrefab;
		}

		public string GetStandinName(int index)
		{
			return kItemPrefab;
		}

		public Size GetElementSize(int index)
		{
			// Every cell is a fixed 120 by 160, since the minimum size is the same and neither
			// axis flexes.
			return new Size(120, 160);
		}

		public Size GetElementMinSize(int index)
		{
			return new Size(120, 160);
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
			var shop = _parentViewController.Shop;
			// element.Index must fall within the current shop's Items, or this lookup fails.
			var item = shop.Items[element.Index];
			((GrocerElementCollectionItemView)element).Configure(new GrocerElementCollectionItemViewData
			{
				controller = this,
				itemId = item.ItemId,
				quantityOwned = item.Stock,
				maxStock = shop.MaxStock,
				isUnlocked = item.IsUnlocked,
				isEnabled = item.IsUnlocked && item.IsSelectionEnabled && item.Stock > 0
			});
		}

		public void OnCleanupElement(ICollectionViewElement element)
		{
		}
	}
}
