/*
 * A store product's descriptive text, its price in plain, formatted, string and float forms,
 * amount, discount, banner, bundle and package kind flags, and a purchase with success, error and
 * cancel callbacks.
 */
using System;

namespace Belsavel.CurrencyShop
{
	public interface IStoreProduct
	{
		string ProductId { get; }

		string Title { get; }

		string Price { get; }

		string Description { get; }

		string CurrencyCode { get; }

		string Image { get; }

		string FormattedPrice { get; }

		float NumericPrice { get; }

		string PriceString { get; }

		int Amount { get; }

		int Discount { get; }

		StoreProductBannerType BannerType { get; }

		bool IsBundle { get; }

		bool IsFavorPackage { get; }

		bool IsCoinPackage { get; }

		bool IsEnergyPackage { get; }

		bool IsFoodPackage { get; }

		bool IsPackage { get; }

		void Purchase(Action successCallback, Action<string> errorCallback, Action cancelCallback);
	}

	/// <summary>
	/// Banner kind for a product; None is 0 and the default.
	/// </summary>
	public enum StoreProductBannerType
	{
	    None,
	    BestValue,
	    MostPopular
	}
}
