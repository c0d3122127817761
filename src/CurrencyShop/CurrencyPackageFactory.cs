using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Currency;
using Belsavel.Game;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// Makes the shop items of the packs in the game context.
	/// </summary>
	public class CurrencyPackageFactory : Singleton<CurrencyPackageFactory>
	{
		/// <summary>
		/// The gem packs that give at least the gems needed, or every gem pack when none does.
		/// </summary>
		public void GetFavorPackages(int favorNeeded, Action<List<ICurrencyShopItem>> callback)
		{
			var favorPackages = GetPackages(CurrencyManager.CurrencyType.FAVORPOINTS);
			var enoughPackages = favorPackages.Where(item => item.RewardAmount >= favorNeeded).ToList();
			callback(enoughPackages.Count > 0 ? enoughPackages : favorPackages);
		}

		/// <summary>
		/// The packs of the currency, cheapest first; bundles, which give none, are left out.
		/// </summary>
		public List<ICurrencyShopItem> GetPackages(CurrencyManager.CurrencyType currencyType)
		{
			return AppCoinPackageList.Instance.Cast<ICoinPackageMessage>()
				.Select(package => (ICurrencyShopItem)new CoinPackageShopItem(package))
				.Where(item => item.RewardType == currencyType && item.RewardAmount > 0).OrderBy(item => item.Price).ToList();
		}
	}
}
