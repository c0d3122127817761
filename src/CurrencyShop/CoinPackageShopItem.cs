using System;
using Belsavel.Currency;
using Belsavel.Shop;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// A coin or gem pack as the shop sells it: the store takes the payment, then the pack's
	/// currency is added.
	/// </summary>
	public class CoinPackageShopItem : ICurrencyShopItem
	{
		private readonly CoinPackageMessage _package;

		public CoinPackageShopItem(ICoinPackageMessage package)
		{
			_package = package.BaseCoinPackage;
		}

		public string Name { get { return _package.name; } }

		public int Price { get { return _package.price; } }

		public string PriceString { get { return string.Format("${0}.{1:00}", _package.price / 100, _package.price % 100); } }

		public int RewardAmount { get { return _package.rewardAmount; } }

		public CurrencyManager.CurrencyType RewardType { get { return _package.rewardType; } }

		public int ItemId { get { return _package.packageId; } }

		public int Discount { get { return _package.discount; } }

		public string ProductId { get { return _package.productId; } }

		public StoreProductType ProductType { get { return StoreProductType.Consumable; } }

		public string Image { get { return _package.image; } }

		public StoreProductBannerType BannerType { get { return _package.bannerType; } }

		public void Purchase(Action<string> successCallback, Action<string> errorCallback, Action cancelCallback)
		{
			AppStore.Store.Purchase(ProductId, receipt => {
				CurrencyManager.Instance.AddCurrency(RewardAmount, RewardType);
				successCallback(receipt);
			}, errorCallback);
		}
	}
}
