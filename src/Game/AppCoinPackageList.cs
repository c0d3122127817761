/*
 * Concrete coin package list over AppCoinPackageMessage that adds non-generic enumeration.
 */
using Belsavel.CurrencyShop;

namespace Belsavel.Game
{
	public class AppCoinPackageList : CoinPackageList<AppCoinPackageMessage, AppCoinPackageList>, System.Collections.IEnumerable
	{
		#region IEnumerable implementation

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			// Forwards to the other accessible GetEnumerator; the explicit interface member itself
			// isn't reachable by simple name.
			return GetEnumerator ();
		}

		#endregion
	}
}
