/*
 * A currency shop entry: name, price as both int and string, reward amount and currency type, item
 * id, discount, product id and type, image and banner.
 */
using System;
using Belsavel.Currency;
using Belsavel.Shop;

namespace Belsavel.CurrencyShop
{

	public interface ICurrencyShopItem
	{
		string Name { get; }

		int Price { get; }
		string PriceString { get; }

		int RewardAmount { get; }
		CurrencyManager.CurrencyType RewardType { get; }

		int ItemId { get; }

		int Discount { get; }

		string ProductId { get; }

		StoreProductType ProductType { get; }

		string Image { get; }

		StoreProductBannerType BannerType { get; }

		/// <summary>
		/// The success and error callbacks each receive a string; the cancel callback receives
		/// nothing.
		/// </summary>
		void Purchase(Action<string> successCallback, Action<string> errorCallback, Action cancelCallback);
	}
}
