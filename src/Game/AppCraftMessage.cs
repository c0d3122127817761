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
		/// <summary>
		/// A discovery craft teaches this recipe when it is harvested.
		/// </summary>
		[ProtoMember(3)]
		public int learnedCraftId;

		public CraftMessage BaseCraft { get { return baseCraft; } }

		public int ProductItemId { get { return baseCraft.product.itemId; } }

		/// <summary>
		/// The servings that one craft makes.
		/// </summary>
		public int Yield { get { return baseCraft.product.quantity * AppItemList.Instance.LoadById(ProductItemId).BaseItem.GetQuantity(); } }

		public int Maturity { get { return baseCraft.maturity; } }

		/// <summary>
		/// The name of what it makes.
		/// </summary>
		public string Name { get { return AppItemList.Instance.LoadById(ProductItemId).BaseItem.name; } }

		public bool IsUnlocked()
		{
			return Core.UserInfo.Instance.Level >= baseCraft.minLevel;
		}

		public bool IsDiscoveryCraft()
		{
			return learnedCraftId > 0;
		}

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
