/*
 * Wraps a pack's base message and shows it through both the currency shop's interface and the
 * store's product interface. The price is kept in cents and turned into a dollar string, a plain
 * decimal string and a float as each caller needs. A purchase goes through
 * AppStore.Store.Purchase, and the reward currency is added from within the store's success
 * callback.
 */
using System;
using Belsavel.Currency;
using Belsavel.Shop;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// A coin or gem pack, or a bundle, as the shop and the store sell it: the store takes the
	/// payment, then the pack's currency is added.
	/// </summary>
	public class CoinPackageShopItem : ICurrencyShopItem, IStoreProduct
	{
		private readonly CoinPackageMessage _package;

		public CoinPackageShopItem(ICoinPackageMessage package)
		{
			// Keeps only the base message, and every property below reads from it.
			_package = package.BaseCoinPackage;
		}

		public string Name { get { return _package.name; } }

		public int Price { get { return _package.price; } }

		/// <summary>
		/// Integer division splits the cents: 1999 gives "$19.99", and 305 gives "$3.05" because
		/// the cents are padded to two digits.
		/// </summary>
		public string PriceString { get { return string.Format("${0}.{1:00}", _package.price / 100, _package.price % 100); } }

		public int RewardAmount { get { return _package.rewardAmount; } }

		public CurrencyManager.CurrencyType RewardType { get { return _package.rewardType; } }

		public int ItemId { get { return _package.packageId; } }

		public int Discount { get { return _package.discount; } }

		public string ProductId { get { return _package.productId; } }

		public StoreProductType ProductType { get { return StoreProductType.Consumable; } }

		public string Image { get { return _package.image; } }

		public StoreProductBannerType BannerType { get { return _package.bannerType; } }

		public string Title { get { return Name; } }

		/// <summary>
		/// The store gets a decimal string with no currency sign and an invariant culture, so 1999
		/// gives "19.99". The class's own Price still returns the cents as an int.
		/// </summary>
		string IStoreProduct.Price { get { return (_package.price / 100f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); } }

		public string Description { get { return Name; } }

		public string CurrencyCode { get { return "USD"; } }

		public string FormattedPrice { get { return PriceString; } }

		public float NumericPrice { get { return _package.price / 100f; } }

		public int Amount { get { return RewardAmount; } }

		/// <summary>
		/// A pack that gives no currency of its own is a bundle of items.
		/// </summary>
		public bool IsBundle { get { return RewardAmount == 0; } }

		/// <summary>
		/// Bundles are left out even if their reward type is gems.
		/// </summary>
		public bool IsFavorPackage { get { return !IsBundle && RewardType == CurrencyManager.CurrencyType.FAVORPOINTS; } }

		public bool IsCoinPackage { get { return !IsBundle && RewardType == CurrencyManager.CurrencyType.CASH; } }

		public bool IsEnergyPackage { get { return false; } }

		public bool IsFoodPackage { get { return false; } }

		public bool IsPackage { get { return true; } }

		public void Purchase(Action successCallback, Action<string> errorCallback, Action cancelCallback)
		{
			// Drops the receipt and passes the other callbacks on to the overload that takes the
			// receipt.
			Purchase(receipt => successCallback(), errorCallback, cancelCallback);
		}

		public void Purchase(Action<string> successCallback, Action<string> errorCallback, Action cancelCallback)
		{
			// The currency is added before successCallback runs, so the caller already sees the
			// new balance.
			AppStore.Store.Purchase(ProductId, receipt => {
				CurrencyManager.Instance.AddCurrency(RewardAmount, RewardType);
				successCallback(receipt);
			}, errorCallback);
		}
	}
}
