using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using Belsavel.Currency;
using Belsavel.Items;

namespace Belsavel.Game
{
	/// <summary>
	/// One item of the game's content: the item, its board part where it stands on the board, its
	/// appliance part where it is an appliance, and the level that unlocks it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppItemMessage : ProtobufMessage, ICellBoardItemMessage
	{
		public const int kIngredientCategory = 10;
		public const int kRecipeCategory = 11;
		public const int kDoorCategory = 50;
		public const int kWallCategory = 51;
		public const int kWallDecoCategory = 52;
		public const int kGroundCategory = 53;

		[ProtoMember(1)]
		public ItemMessage baseItem;
		[ProtoMember(2)]
		public CellBoardItemMessage cellBoardItem;
		[ProtoMember(3)]
		public ApplianceItemMessage applianceItem;
		[ProtoMember(4)]
		public int minLevel;
		[ProtoMember(5)]
		public StorageItemMessage storageItem;
		/// <summary>
		/// What a building takes to build: items, or coins as the coin item.
		/// </summary>
		[ProtoMember(6)]
		public List<Belsavel.Crafting.CraftItemMessage> constructionParts = new List<Belsavel.Crafting.CraftItemMessage>();
		[ProtoMember(7)]
		public GrocerItemMessage grocerItem;

		public ItemMessage BaseItem { get { return baseItem; } }
		public CellBoardItemMessage CellBoardItem { get { return cellBoardItem; } }
		public ApplianceItemMessage ApplianceItem { get { return applianceItem; } }
		public StorageItemMessage StorageItem { get { return storageItem; } }
		public GrocerItemMessage GrocerItem { get { return grocerItem; } }
		public int ItemId { get { return baseItem.itemId; } }
		public int MinLevel { get { return minLevel; } }

		public bool IsUnlocked
		{
			get { return UserInfo.Instance.Level >= minLevel; }
		}

		/// <summary>
		/// Ingredients are bought or mixed and kept in storage; recipes are cooked food.
		/// </summary>
		public bool IsIngredient
		{
			get { return cellBoardItem != null && cellBoardItem.category == kIngredientCategory; }
		}

		public bool IsRecipe
		{
			get { return cellBoardItem != null && cellBoardItem.category == kRecipeCategory; }
		}

		public bool IsDoor
		{
			get { return cellBoardItem != null && cellBoardItem.category == kDoorCategory; }
		}

		public bool IsWall
		{
			get { return cellBoardItem != null && cellBoardItem.category == kWallCategory; }
		}

		public bool IsWallDeco
		{
			get { return cellBoardItem != null && cellBoardItem.category == kWallDecoCategory; }
		}

		public bool IsGround
		{
			get { return cellBoardItem != null && cellBoardItem.category == kGroundCategory; }
		}

		/// <summary>
		/// An item that the store shows and the player has not seen there yet.
		/// </summary>
		public bool IsNewInStore
		{
			get { return this.IsVisibleInStore() && !Belsavel.UI.SeenFlagManager.IsSeen(ItemId.ToString(), Belsavel.UI.SeenFlagType.Item); }
		}

		/// <summary>
		/// An item bought for coins costs coins; any other, gems.
		/// </summary>
		public CurrencyManager.CurrencyType GetCurrencyType()
		{
			return cellBoardItem.cost > 0 ? CurrencyManager.CurrencyType.CASH : CurrencyManager.CurrencyType.FAVORPOINTS;
		}

		public int GetCurrencyCost()
		{
			return cellBoardItem.cost > 0 ? cellBoardItem.cost : cellBoardItem.favorCost;
		}

		public static AppItemMessage LoadById(int itemId)
		{
			return AppItemList.Instance.LoadById(itemId);
		}
	}
}
