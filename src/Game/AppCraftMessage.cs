using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Crafting;
using Belsavel.Currency;
using Belsavel.Game.Mastery;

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
		/// <summary>
		/// What learning the recipe of a discovery craft costs, in coins.
		/// </summary>
		[ProtoMember(4)]
		public int discoveryCost;
		/// <summary>
		/// Unix time after which the craft can no longer be made; 0 for none.
		/// </summary>
		[ProtoMember(5)]
		public long expirationTime;
		/// <summary>
		/// The picture of the event loot that cooking it gives, if any.
		/// </summary>
		[ProtoMember(6)]
		public string eventLootImage;

		/// <summary>
		/// Whether the cooking dialog lets the player pick it; a tutorial may show a craft it may
		/// not pick.
		/// </summary>
		public bool IsSelectionEnabled { get; set; } = true;

		public CraftMessage BaseCraft { get { return baseCraft; } }

		/// <summary>
		/// A copy whose selection can change apart from the craft list's message.
		/// </summary>
		public AppCraftMessage Clone()
		{
			return (AppCraftMessage)MemberwiseClone();
		}

		public int ProductItemId { get { return baseCraft.product.itemId; } }

		/// <summary>
		/// The servings that one craft makes.
		/// </summary>
		public int Yield { get { return baseCraft.product.quantity * AppItemList.Instance.LoadById(ProductItemId).BaseItem.GetQuantity(); } }

		public int Maturity { get { return CraftHooks.maturityHooks.GetValue(baseCraft, baseCraft.maturity); } }

		/// <summary>
		/// The name of what it makes.
		/// </summary>
		public string Name { get { return AppItemList.Instance.LoadById(ProductItemId).BaseItem.name; } }

		public AppItemMessage ProductItemMessage { get { return AppItemList.Instance.LoadById(ProductItemId); } }

		/// <summary>
		/// The coins that a serving earns.
		/// </summary>
		public int Income { get { return ProductItemMessage.CellBoardItem.GetIncome(); } }

		public bool IsLimitedTimeCraft { get { return expirationTime > 0; } }

		public bool IsMastery { get { return ItemMasteryManager.Instance.HasMasteryInfo(ProductItemId); } }

		public CraftMasteryDataSource CraftMasteryDataSource { get { return new CraftMasteryDataSource(ProductItemId); } }

		/// <summary>
		/// Unlocked once the user has the level and no quest still holds it back.
		/// </summary>
		public bool IsUnlocked()
		{
			return Core.UserInfo.Instance.Level >= baseCraft.minLevel && !IsLockedByTask();
		}

		public bool IsLockedByTask()
		{
			return Quests.QuestManager.Instance.QuestIdLockingCraftId(baseCraft.craftId) > 0;
		}

		public bool IsExpired()
		{
			return IsLimitedTimeCraft && Core.TimeUtils.Now >= expirationTime;
		}

		/// <summary>
		/// Whether storage holds every part.
		/// </summary>
		public bool CanCraft()
		{
			return baseCraft.parts.TrueForAll(part => CellBoard.BoardStorageManager.Instance.GetNumberInStorage(part.itemId) >= part.quantity);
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
