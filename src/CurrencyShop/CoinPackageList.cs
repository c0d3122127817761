using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// The coin and gem packs of the game context, by package id.
	/// </summary>
	public class CoinPackageList<TPackage, TSelf> : GameContextModel<ProtobufDictionary<int, TPackage>, TSelf>
		where TPackage : ProtobufMessage, ICoinPackageMessage
		where TSelf : CoinPackageList<TPackage, TSelf>
	{
		public IEnumerator<TPackage> GetEnumerator()
		{
			if (Data != null)
			{
				foreach (var package in Data.data.Values)
				{
					yield return package;
				}
			}
		}
	}
}
