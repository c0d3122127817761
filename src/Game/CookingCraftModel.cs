/*
 * Runs the cooking variant of a craft cell model. It allows only crafts that are discovered or
 * already known and whose product matches the cell's appliance type. Each requested craft id is
 * resolved through DiscoveryManager.CraftLearnedByDiscovery before parts are checked or consumed
 * and before the product is recorded. Starting a craft writes the product item id into the cell's
 * secondaryItemId, which CanCellBeFertilized later requires. Fertilizing is paid either through
 * the base path, priced by FertilizeCost, or with social points through FertilizeSocial, whose
 * price is converted from that same cost.
 */
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Currency;

namespace Belsavel.Game
{
	public class CookingCraftModel : CraftModel
	{
		public CookingCraftModel(ulong cellId) : base(cellId){}

		public string GetCraftName(int craftId)
		{
			if (Singleton<AppCraftList>.Instance.ContainsKey(craftId))
			{
				return Singleton<AppCraftList>.Instance[craftId].Name;
			}

			return string.Empty;
		}

		#region Linked properties
		public long LastHarvestingTime { get { return 0; } set { } }
		public int Stock { get { return 1; } set { } }
		public int PreparationState { get { return 0; } set { } }
		#endregion

		public int FreeFertilizeThreshold 
		{
			get { return Singleton<AppConstants>.Instance.FreeFertilizeThreshold; }
		}

		/// <summary>
		/// Returns 0 when less than FreeFertilizeThreshold of craft time is left. Otherwise it
		/// scales the base cost by Stock and passes it, with the scaled CraftMaturity and the
		/// remaining time, to the currency converter for proration. With a threshold of 60, a craft
		/// with 59 left is free, while one with 60 left goes through the converter.
		/// </summary>
		public override int FertilizeCost 
		{
			get 
			{ 
				//If we are close to being done we shouldn't charge from reminder.
				if (CraftTimeRemaining < FreeFertilizeThreshold)
					return 0;

				int baseFertilizeCost = base.FertilizeCost*Stock;
				
				return CurrencyConverterFactory.GetFactory().ProratedFertilizeCost(CraftMaturity, baseFertilizeCost, CraftTimeRemaining, 1);
			}
		}

		public override int CraftMaturity 
		{ 
			get { return base.CraftMaturity*Stock; }
		}

		/// <summary>
		/// Converted from the current FertilizeCost, so it changes whenever that cost does.
		/// </summary>
		public int FertilizeSocialCost
		{
			get
			{
				return AppCurrencyConverter.QickServeAmountForGem(FertilizeCost);
			}
		}

		/// <summary>
		/// Takes the appliance type from the item placed in this cell. Falls back to
		/// ApplianceType.None when the item id is unknown or the item has no appliance data.
		/// </summary>
		public ApplianceType ApplianceType
		{
			get
			{
				int itemId = _cellMessage.BaseCell.itemId;
				if (!Singleton<AppItemList>.Instance.ContainsKey(itemId))
					return ApplianceType.None;
				AppItemMessage itemMessage = Singleton<AppItemList>.Instance[itemId];
				if (itemMessage.ApplianceItem == null)
					return ApplianceType.None;
				return itemMessage.ApplianceItem.ApplianceType;
			}
		}

		/// <summary>
		/// Beyond the base checks, the craft must be a discovery craft or an already known recipe.
		/// </summary>
		protected override bool CanStartCraft(int craftId)
		{
			if (!base.CanStartCraft(craftId))
				return false;

			if (!Singleton<DiscoveryManager>.Instance.IsDiscoveryCraft(craftId) && !Singleton<DiscoveryManager>.Instance.IsKnownRecipe(craftId))
				return false;

			return true;
		}

		/// <summary>
		/// Resolves the craft the id leads to by discovery. Accepts it only when the product item
		/// exists, has appliance data, and needs the same appliance type as this cell.
		/// </summary>
		protected override bool CanCellStartCraft(int craftId)
		{
			if (!base.CanCellStartCraft(craftId))
				return false;

			AppItemList itemList = Singleton<AppItemList>.Instance;
			AppCraftMessage craftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(craftId);

			int itemIdToCheck = craftMessage.BaseCraft.product.itemId;
			if (!itemList.ContainsKey(itemIdToCheck))
				return false;

			AppItemMessage itemMessage = itemList[itemIdToCheck];
			if (itemMessage.ApplianceItem == null)
				return false;

			if (itemMessage.ApplianceItem.ApplianceType != ApplianceType)
				return false;

			return true;
		}

		/// <summary>
		/// Returns false and changes nothing if the cell can't be fertilized or the user lacks
		/// social points. The event and the unstore both read FertilizeSocialCost before
		/// IsFertilized changes, so they use the same amount. Once the flag is set,
		/// CanCellBeFertilized refuses a second fertilize.
		/// </summary>
		public bool FertilizeSocial()
		{
			if (!CanFertilizeSocial())
				return false;

			//Send Change Event
			SendFertilizeSocialChangeEvent();
			BoardStorageManager.Instance.UnstoreItem(Singleton<AppConstants>.Instance.SocialPointsItemId, FertilizeSocialCost);
			_cellMessage.BaseCell.IsFertilized = true;
			
			return true;
		}

		protected bool CanFertilizeSocial()
		{
			if (!CanCellBeFertilized())
				return false;
			
			if (Singleton<AppUserInfo>.Instance.SocialPoint < FertilizeSocialCost)
				return false;
			
			return true;
		}

		protected override void SendChangeEventForCraft(int craftId, ulong cellId)
		{
			ChangeEvents.StartCookingCraftChangeEventMessage cookingEvent = new ChangeEvents.StartCookingCraftChangeEventMessage(craftId, cellId);
			Singleton<Core.ChangeEvents.ChangeEventController>.Instance.AddChangeEvent(cookingEvent);
		}

		protected override void SendFertilizeChangeEvent()
		{
			ChangeEvents.FertilizeCookingCraftChangeEventMessage fertilizeCookingEvent = new ChangeEvents.FertilizeCookingCraftChangeEventMessage(_cellMessage.BaseCell.cellId, FertilizeCost);
			Singleton<Core.ChangeEvents.ChangeEventController>.Instance.AddChangeEvent(fertilizeCookingEvent);
		}

		protected void SendFertilizeSocialChangeEvent()
		{
			ChangeEvents.FertilizeSocialCookingCraftChangeEventMessage fertilizeSocialCookingEvent = new ChangeEvents.FertilizeSocialCookingCraftChangeEventMessage(FertilizeSocialCost, _cellMessage.BaseCell.cellId);
			Singleton<Core.ChangeEvents.ChangeEventController>.Instance.AddChangeEvent(fertilizeSocialCookingEvent);
		}

		/// <summary>
		/// Only after the base start succeeds does this record the product of the craft learned by
		/// discovery as the cell's secondary item, which CanCellBeFertilized requires.
		/// </summary>
		public override bool StartCraft(int craftId)
		{
			if (!base.StartCraft(craftId))
				return false;

			LastHarvestingTime = Belsavel.Core.TimeUtils.Now;
			Stock = 1;

			// The product item id is the cell's secondary item id. This needs to be set first before any events are fired from CellChanged
			var craftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(craftId);
			_cellMessage.BaseCell.secondaryItemId = craftMessage.BaseCraft.product.itemId;

			PreparationState = 0;
			return true;
		}

		/// <summary>
		/// Checks parts against the base craft id of the resolved craft, not the id passed in.
		/// ConsumePartsForCraft resolves the same way, so the check and the spend agree.
		/// </summary>
		protected override bool HasAllPartsForCraft(int craftId)
		{
			var craftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(craftId);
			return base.HasAllPartsForCraft(craftMessage.BaseCraft.craftId);
		}

		protected override void ConsumePartsForCraft(int craftId)
		{
			var craftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(craftId);
			base.ConsumePartsForCraft(craftMessage.BaseCraft.craftId);
		}

		/// <summary>
		/// Every craft counts as unlocked here; for cooking, the recipe gate is the discovery or
		/// known-recipe test in CanStartCraft.
		/// </summary>
		protected override bool IsCraftUnlocked(int craftId)
		{
			return true;
		}

		/// <summary>
		/// Needs a ready cell with a running craft: craft id, product id, start time and craft
		/// message must all be present, the cell must not be fertilized yet, and time must remain.
		/// A craft with 0 time left is refused.
		/// </summary>
		protected override bool CanCellBeFertilized()
		{
			if (!_cellMessage.BaseCell.IsReady())
				return false;

			if (_cellMessage.BaseCell.craftId <= 0)
				return false;

			if (_cellMessage.BaseCell.secondaryItemId <= 0)
				return false;

			if (_cellMessage.BaseCell.startTime <= 0)
				return false;

			if (CraftMessage == null)
				return false;

			if (_cellMessage.BaseCell.IsFertilized || CraftTimeRemaining <= 0)
				return false;

			return true;
		}
		protected override void TrackQuestForCraft(int craftId, ulong cellId)
		{
			//do nothing, we don't need to track it for cooking crafts.
		}
    }
}
