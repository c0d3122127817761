using System;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;
using ProtoBuf;

namespace Belsavel.CurrencyShop
{
	/// <summary>
	/// A pack of coins or gems that the store sells; its price is in cents.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CoinPackageMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int packageId;
		[ProtoMember(2)]
		public string productId;
		[ProtoMember(3)]
		public string name;
		[ProtoMember(4)]
		public int rewardAmount;
		[ProtoMember(5)]
		public CurrencyManager.CurrencyType rewardType;
		[ProtoMember(6)]
		public int price;
		[ProtoMember(7)]
		public string image;
		[ProtoMember(8)]
		public int discount;
		[ProtoMember(9)]
		public StoreProductBannerType bannerType;
	}
}
