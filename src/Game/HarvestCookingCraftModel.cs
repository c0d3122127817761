/*
 * Harvests a finished cooking cell according to the kind of product its learned craft makes. A
 * recipe goes to the order board, with any remainder sent to the best available counter; an
 * ingredient goes into board storage. Then the XP and item reward is shown at the cell, the craft
 * is unlocked in discovery if needed, harvest events are broadcast and the cell's craft fields are
 * cleared. When the product has nowhere to go, harvesting stops with an error code and the cell
 * keeps its craft.
 */
using System;
using UnityEngine;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Events;
using Belsavel.Game.OrderBoard;
using Belsavel.Rewards;

namespace Belsavel.Game
{
	public class HarvestCookingCraftModel : HarvestCraftModel
	{
		/// <summary>
		/// Stored in _errorCode when harvesting stops. -2 means a recipe found no counter and the
		/// order board can't take it; -3 means storage refused an ingredient.
		/// </summary>
		public static int CANNOT_HARVEST_CRAFT_NO_COUNTER = -2;
		public static int CANNOT_HARVEST_CRAFT_INGREDIENT_NO_STORAGE = -3;

		public HarvestCookingCraftModel(ulong cellId) : base(cellId){}

		/// <summary>
		/// Raised with the product item id and cell position when the order board takes some of the
		/// yield.
		/// </summary>
		public static event Action<int, Vector3> OrderBoardFoodFlyingStart = delegate { };

		/// <summary>
		/// Checks only that the cell is ready and holds a started craft; unlike fertilizing, no
		/// product id or remaining time is required.
		/// </summary>
		protected override bool CanCellHarvestCraft()
		{
			if (!_cellMessage.BaseCell.IsReady())
				return false;

			if (_cellMessage.BaseCell.craftId <= 0)
				return false;

			if (_cellMessage.BaseCell.startTime <= 0)
				return false;

			return true;
		}

		public override bool HarvestCraft()
		{
			if (!CanHarvestCraft())
			{
				return false;
			}
			var craftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(CraftId);
			if (craftMessage == null)
			{
				return false;
			}
			var productItemId = craftMessage.BaseCraft.product.itemId;
			var productItemMessage = Singleton<AppItemList>.Instance[productItemId];
			if (productItemMessage == null)
			{
				return false;
			}
			// For an ingredient the reward shows the item without applying it, since HarvestMixing
			// has already stored it. A recipe reward carries no item, because the servings went to
			// the order board or a counter. A product that is neither still grants XP and clears
			// the cell.
			var reward = new RewardDescriptor();

			if (productItemMessage.IsRecipe)
			{
				if (!HarvestCooking(productItemId, craftMessage.Yield))
					return false;
			}
			else if (productItemMessage.IsIngredient)
			{
				if (!HarvestMixing(productItemId, craftMessage.Yield))
					return false;
				reward.ItemId = productItemId;
				reward.ItemQuantity = craftMessage.Yield;
				reward.ApplyItemReward = false;
			}

			if (craftMessage.BaseCraft.product.xp > 0)
			{
				reward.Experience = craftMessage.BaseCraft.product.xp;
			}

			var cell = CellRegistry.Instance.GetCellById(CellId);
			Singleton<InteractiveRewardManager>.Instance.Show(reward, cell.gameObject.transform.position, RewardApplyType.ON_COLLECT, null);
			Singleton<DiscoveryManager>.Instance.UnlockCraftIfNecessary(CraftId);

			CellHarvested(CellId, CraftId, productItemId);
			
			EventManager.BroadcastEvent(new HarvestCraftEvent(craftMessage.BaseCraft.craftId));
			EventManager.BroadcastEvent(new HarvestCraftWithItemIdEvent(_cellMessage.BaseCell.itemId));
			
			// Cleared last, so the cell reads as empty and CanCellHarvestCraft refuses it until a
			// new craft starts.
			_cellMessage.BaseCell.craftId = 0;
			_cellMessage.BaseCell.startTime = 0;
			_cellMessage.BaseCell.secondaryItemId = 0;
			_cellMessage.BaseCell.IsFertilized = false;
			
			return true;
		}

		private bool HarvestCooking(int productItemId, int quantity)
		{
			// With no counter, harvest goes ahead only if the order board can take a serving, and
			// the change event then carries counter id 0.
			var recentlyAvailableCounter = CookingProductManager.Instance.BestAvailableCounter(productItemId);
			ulong counterCellId = 0;
			if(recentlyAvailableCounter==null)
			{
				if(!OrderBoardManager.Instance.CanOrderBoardConsumeServing(productItemId))
				{
					_errorCode = CANNOT_HARVEST_CRAFT_NO_COUNTER;
					return false;
				} 
			} 
			else
			{
				counterCellId = recentlyAvailableCounter.CellId;
			}

			ChangeEvents.HarvestCookingCraftWithOrderBoardChangeEventMessage cookingEvent = new ChangeEvents.HarvestCookingCraftWithOrderBoardChangeEventMessage(CellId, productItemId, counterCellId);
			Singleton<Core.ChangeEvents.ChangeEventController>.Instance.AddChangeEvent(cookingEvent);

			var cell = CellRegistry.Instance.GetCellById(CellId);
			var fromPosition = cell.transform.position;
			var numberNotTakenByOrderBoard = OrderBoardManager.Instance.AddOrderItems(productItemId, quantity);

			// Fires whenever the order board took at least one item.
			if (numberNotTakenByOrderBoard < quantity)
			{
				OrderBoardFoodFlyingStart(productItemId, fromPosition);	
			}

			// AddOrderItems gives back what the order board did not take, and the counter gets it,
			// e.g. yield 3 with 2 taken sends 1 to the counter.
			if (recentlyAvailableCounter != null && numberNotTakenByOrderBoard > 0)
			{
				recentlyAvailableCounter.CollectFood(productItemId, numberNotTakenByOrderBoard, 0, fromPosition);
			}
			return true;
		}

		private bool HarvestMixing(int productItemId, int quantity)
		{
			var boardStorageManager = BoardStorageManager.Instance;

			// On refusal nothing is stored and no event is queued or broadcast.
			if (!boardStorageManager.StoreBoardItem(productItemId, quantity, true))
			{
				_errorCode = CANNOT_HARVEST_CRAFT_INGREDIENT_NO_STORAGE;
				return false;
			}

			ChangeEvents.HarvestIngredientCraftChangeEventMessage mixingEvent = new ChangeEvents.HarvestIngredientCraftChangeEventMessage(CellId, string.Empty);
			Singleton<Core.ChangeEvents.ChangeEventController>.Instance.AddChangeEvent(mixingEvent);

			var itemMessage = AppItemMessage.LoadById(productItemId);
			if (itemMessage != null && itemMessage.IsIngredient)
			{
				EventManager.BroadcastEvent(new CollectIngredientEvent(productItemId));
			}

			EventManager.BroadcastEvent(new GainItemEvent(productItemId, quantity));
			return true;
		}
	}
}
