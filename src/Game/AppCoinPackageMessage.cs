/*
 * Wraps the shared coin package message as this game's pack. The dictionary message keys those
 * packs by int and serves as the pack list's data.
 */
using System;
using Belsavel.Core.Protobuf;
using Belsavel.CurrencyShop;
using ProtoBuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContract]
	public class AppCoinPackageMessage : ProtobufMessage, ICoinPackageMessage
	{
		[ProtoMember(1)]
		public CoinPackageMessage baseCoinPackage;

		public CoinPackageMessage BaseCoinPackage { get { return baseCoinPackage; } }
	}

	[Serializable]
	[ProtoContractTemplate]
	public class AppCoinPackageDictionaryMessage : ProtobufDictionary<int, AppCoinPackageMessage>
	{
	}
}
