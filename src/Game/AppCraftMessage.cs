using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Crafting;
using Belsavel.Currency;

namespace Belsavel.Game
{
	/// <summary>
	/// One craft of the game: a recipe that an appliance makes.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppCraftMessage : ProtobufMessage, ICraftMessage
	{
		[ProtoMember(1)]
		public CraftMessage baseCraft;
		[ProtoMember(2)]
		public bool isHidden;

		public CraftMessage BaseCraft { get { return baseCraft; } }

		/// <summary>
		/// The gem cost to finish the craft now, in proportion to the time it has left.
		/// </summary>
		public int FertilizeCost(long timeRemaining)
		{
			return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost(baseCraft.maturity, baseCraft.fertilizeCost, (int)timeRemaining);
		}
	}

	[Serializable]
	[ProtoContractTemplate]
	public class AppCraftDictionaryMessage : ProtobufDictionary<int, AppCraftMessage>
	{
	}
}
