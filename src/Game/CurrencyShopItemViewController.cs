/*
 * Shows one currency pack in a shop cell and hands its buy press to the shop. Present loads the
 * prefab under the parent object without waiting. When the prefab arrives, Refresh fills the view
 * from the pack, and from the data source for the bonus. A press on the view goes to its
 * controller and then to the delegate with the pack and its index. The shop can then disable or
 * re-enable the cell's button around the purchase.
 */
using Belsavel.Core;
using Belsavel.CurrencyShop;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class CurrencyShopItemView : MonoBehaviour, IConfigurable<CurrencyShopItemViewConfig>
	{
		[SerializeField]
		private FontController _amountLabel;
		[SerializeField]
		private FontController _bonusLabel;
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private FontController _costLabel;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private GameObject _bestValueBanner;
		[SerializeField]
		private GameObject _mostPopularBanner;
		[SerializeField]
		private Button _buyButton;

		/// <summary>
		/// Taken from each config, so the view always forwards to whichever controller configured
		/// it last.
		/// </summary>
		private CurrencyShopItemViewController _controller;

		public void Configure(CurrencyShopItemViewConfig config)
		{
			_controller = config.controller;
			_amountLabel.text = config.amount.ToString();
			// A bonus of zero or less hides the label; its text is still set, e.g. 50 gives "+50".
			_bonusLabel.gameObject.SetActive(config.bonusAmount > 0);
			_bonusLabel.text = "+" + config.bonusAmount;
			_nameLabel.text = config.packageName;
			_costLabel.text = config.cost;
			_image.AsyncLoadSprite(config.imagePath);
			_bestValueBanner.SetActive(config.isBestValue);
			_mostPopularBanner.SetActive(config.isMostPopular);
		}

		/// <summary>
		/// A pending purchase makes the buy button non-interactable until HandlePurchaseComplete
		/// passes false.
		/// </summary>
		public void SetPurchasePending(bool pending)
		{
			_buyButton.interactable = !pending;
		}

		public void OnBuyPressed()
		{
			_controller.OnBuyPressed();
		}
	}

	/// <summary>
	/// One pack of the shop in a cell; the delegate buys it.
	/// </summary>
	public class CurrencyShopItemViewController : IPoolableViewController
	{
		private readonly GameObject _parentObject;
		private readonly ICurrencyShopItemDataSource _dataSource;
		private readonly ICurrencyShopDelegate _delegate;
		private readonly ICurrencyShopItem _item;
		private readonly string _prefabName;
		private readonly bool _showsBonus;
		/// <summary>
		/// The index names the cell object and is passed back to both the data source and the
		/// delegate.
		/// </summary>
		private readonly int _index;
		private CurrencyShopItemView _view;

		public CurrencyShopItemViewController(GameObject parentObject, ICurrencyShopItemDataSource dataSource, ICurrencyShopDelegate shopDelegate, ICurrencyShopItem item, string prefabName, bool showsBonus, int index)
		{
			_parentObject = parentObject;
			_dataSource = dataSource;
			_delegate = shopDelegate;
			_item = item;
			_prefabName = prefabName;
			_showsBonus = showsBonus;
			_index = index;
		}

		public string ImagePath
		{
			get { return _item.Image; }
		}

		public int RewardAmount
		{
			get { return _item.RewardAmount; }
		}

		/// <summary>
		/// Only valid once Present's prefab has loaded and before Dismiss; otherwise _view is null.
		/// </summary>
		public Vector3 ItemViewCenterPosition
		{
			get { return _view.transform.position; }
		}

		public void Present()
		{
			PrefabLoader.InstantiateOnObject(_parentObject, _prefabName, (GameObject obj) => {
				// The object is named after the prefab and index, e.g. "CurrencyShopGemCell 2".
				obj.name = _prefabName + " " + _index;
				_view = obj.GetComponent<CurrencyShopItemView>();
				Refresh();
			});
		}

		public void Refresh()
		{
			// _view is null until the prefab arrives and again after Dismiss, so early calls do
			// nothing; Present's callback runs Refresh itself.
			if (_view != null)
			{
				_view.Configure(new CurrencyShopItemViewConfig
				{
					index = _index,
					amount = _item.RewardAmount,
					bonusAmount = _showsBonus ? _dataSource.BonusAmount(_index) : 0,
					packageName = _item.Name,
					cost = _item.PriceString,
					imagePath = _item.Image,
					isBestValue = _item.BannerType == StoreProductBannerType.BestValue,
					isMostPopular = _item.BannerType == StoreProductBannerType.MostPopular,
					controller = this
				});
			}
		}

		public void Dismiss()
		{
			if (_view != null)
			{
				Object.Destroy(_view.gameObject);
				// Cleared so later Refresh and purchase-state calls skip the destroyed view.
				_view = null;
			}
		}

		public void OnBuyPressed()
		{
			// The cell does not mark itself pending; what follows the press is up to the delegate.
			_delegate.OnPurchasePressed(_item, _index);
		}

		public void HandlePurchasePending()
		{
			if (_view != null)
			{
				_view.SetPurchasePending(true);
			}
		}

		public void HandlePurchaseComplete()
		{
			if (_view != null)
			{
				_view.SetPurchasePending(false);
			}
		}
	}
}
