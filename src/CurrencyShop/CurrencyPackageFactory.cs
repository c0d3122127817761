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
			var favorPackages = AppCoinPackageList.Instance.Cast<ICoinPackageMessage>()
				.Select(package => (ICurrencyShopItem)new CoinPackageShopItem(package))
				.Where(item => item.RewardType == CurrencyManager.CurrencyType.FAVORPOINTS).ToList();
			var enoughPackages = favorPackages.Where(item => item.RewardAmount >= favorNeeded).ToList();
			callback(enoughPackages.Count > 0 ? enoughPackages : favorPackages);
		}
	}
}
