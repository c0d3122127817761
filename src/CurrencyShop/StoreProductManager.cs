using System.Linq;
using Belsavel.Game;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// The products that the store sells: the packs of the game context, by their store product id.
	/// </summary>
	public class StoreProductManager : Singleton<StoreProductManager>
	{
		/// <summary>
		/// Null for a product that no pack sells.
		/// </summary>
		public IStoreProduct ProductForProductId(string productId)
		{
			var package = AppCoinPackageList.Instance.Cast<ICoinPackageMessage>().FirstOrDefault(pack => pack.BaseCoinPackage.productId == productId);
			return package == null ? null : new CoinPackageShopItem(package);
		}
	}
}
