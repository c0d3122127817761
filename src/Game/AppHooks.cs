/*
 * Installs game-specific hooks into static hook points and defines those hooks. RegisterHooks
 * gives the item quantity, cell-board income and craft maturity hook points each a new list
 * holding one mastery hook. It also sets the craft-unlock reward's sprite-name hook and the
 * cooking cell's call-to-action hook. Each hook receives the target and the value computed so far,
 * and returns a replacement or that same value when data it needs is missing.
 */
using UnityEngine;

using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Items;
using Belsavel.Rewards;
using Belsavel.Game.Mastery;
using Belsavel.Crafting;
using Belsavel.Game.Crafting;
using Belsavel.Game.OrderBoard;

namespace Belsavel.Game
{
	public class AppHooks
	{
		/// <summary>
		/// Each call assigns new lists, so hooks added to those lists earlier are no longer held by
		/// them. Run this before anything reads the hooks.
		/// </summary>
		public static void RegisterHooks()
		{
			ItemHooks.quantityHooks = new SummatedIntHookList<ItemMessage>();
			ItemHooks.quantityHooks.AddHook(new ItemMasteryItemHookQuantity());
			
			CellBoardItemHooks.incomeHooks = new SummatedIntHookList<CellBoardItemMessage>();
			CellBoardItemHooks.incomeHooks.AddHook(new ItemMasteryItemHookIncome());
			
			CraftHooks.maturityHooks = new SummatedIntHookList<CraftMessage>();
			CraftHooks.maturityHooks.AddHook(new ItemMasteryCraftHookMaturity());
			
			UnlockCraftReward.displaySpriteNameHook = new DiscoveryDisplayStringHook(); 
			CookingStateMachineBehaviour.ctaHook = new ReadyToHarvestCTAHookDiscovery();
		}
	}
	
	public class DiscoveryDisplayStringHook : IHook<UnlockCraftReward, string>
	{
		/// <summary>
		/// Returns baseValue if the craft is not a discovery craft, if nothing was learned by
		/// discovery, or if the learned craft's product item cannot be loaded. Otherwise the
		/// learned product's thumbnail replaces the reward's sprite name.
		/// </summary>
		public string GetValue(UnlockCraftReward target, string baseValue)
		{
			int discoveryCraftId = target.CraftId;
			if (Singleton<DiscoveryManager>.Instance.IsDiscoveryCraft(discoveryCraftId))
			{
				AppCraftMessage appCraftMessage = Singleton<DiscoveryManager>.Instance.CraftLearnedByDiscovery(discoveryCraftId);
				if(appCraftMessage != null)
				{
					//replace icon
					int itemId = appCraftMessage.BaseCraft.product.itemId;
					ICellBoardItemMessage craftMessage = Singleton<AppItemList>.Instance.LoadById(itemId);
					if (craftMessage != null)
					{
						return craftMessage.CellBoardItem.thumbnail;
					}
				}
			}
			
			return baseValue;
		}
	}
	
	public class ItemMasteryItemHookQuantity : IHook<ItemMessage, int>
	{
		public int GetValue(ItemMessage target, int baseValue)
		{
			float multiplier = ItemMasteryManager.Instance.GetIncomeMultiplier(target.itemId);
			// The result is rounded to the nearest int; for example, a base of 8 with a multiplier
			// of 1.25 gives 10.
			return Mathf.RoundToInt(baseValue*multiplier);
		}
	}
	
	public class ItemMasteryItemHookIncome : IHook<CellBoardItemMessage, int>
	{
		public int GetValue(CellBoardItemMessage target, int baseValue)
		{
			float multiplier = ItemMasteryManager.Instance.GetIncomeMultiplier(target.itemId);
			return Mathf.RoundToInt(baseValue*multiplier);
		}
	}
	
	public class ItemMasteryCraftHookMaturity : IHook<CraftMessage, int>
	{
		public int GetValue(CraftMessage target, int baseValue)
		{
			// A craft with no product has no item to look up, so its maturity is left unscaled.
			if (target.product == null)
			{
				return baseValue;
			}
			
			float multiplier = ItemMasteryManager.Instance.GetMaturityMultiplier(target.product.itemId);
			return Mathf.RoundToInt(baseValue*multiplier);
		}
	}
	
	public class ReadyToHarvestCTAHookDiscovery : IHook<CookingStateMachineBehaviour, CTAData>
	{
		const string kCtaCookedPrefabState = "CookingReadyToHarvestState";
		const string kCtaLearnedPrefabState = "CookingLearnedToHarvestState";
		const string kCtaOrderBoardPrefabState = "CookingReadyToHarvestOrderboardState";
		const string kCtaOrderBoardPrefabLearnedState = "CookingReadyToHarvestOrderboardLearnedState";
		const string kCtaForBothPrefabState = "CookingReadyToHarvestForBothState";
		const string kCtaForBothPrefabLearnedState = "CookingReadyToHarvestForBothLearnedState";
		const string kReadyToHarvestConfigId = "readyToHarvest";
		
		/// <summary>
		/// Returns baseValue unchanged unless the state config is readyToHarvest and the cooked
		/// craft exists. A discovery craft also needs a learned craft, and the order-board check
		/// then uses that learned craft's product and yield.
		/// </summary>
		public CTAData GetValue(CookingStateMachineBehaviour target, CTAData baseValue)
		{
			if(target.StateData.ConfigId != kReadyToHarvestConfigId)
			{
				return baseValue;
			}
			
			var cookedCraftId = target.CraftCellBehaviour.Cell.CellInfo.BaseCell.craftId;
			AppCraftMessage learnedMessage = AppCraftList.Instance.LoadById(cookedCraftId);
			
			if (learnedMessage == null)
			{
				return baseValue;
			}
			
			string prefabState = kCtaCookedPrefabState;
			bool isDiscoveryCraft = learnedMessage.IsDiscoveryCraft();
			if (isDiscoveryCraft)
			{
				learnedMessage = DiscoveryManager.Instance.CraftLearnedByDiscovery(cookedCraftId);
				if (learnedMessage == null)
				{
					return baseValue;
				}
				prefabState = kCtaLearnedPrefabState;
			}
			
			// Check for order boards
			
			int numConsumedByOrderBoard = OrderBoardManager.Instance.GetCountConsumedByOrderBoard(learnedMessage.ProductItemId);
			
			// The order-board states override the cooked or learned state. With a yield of 3, a
			// count of 1 consumed by order boards gives the both state, and a count of 3 or more
			// gives the order-board-only state. Each of these has a learned variant for discovery
			// crafts.
			if (numConsumedByOrderBoard > 0)
			{
				if (numConsumedByOrderBoard < learnedMessage.Yield)
				{	// Order board and cell available
					prefabState = isDiscoveryCraft ? kCtaForBothPrefabLearnedState : kCtaForBothPrefabState;
				}
				else
				{	// Order board only
					prefabState = isDiscoveryCraft ? kCtaOrderBoardPrefabLearnedState : kCtaOrderBoardPrefabState;
				}
			}
 
			// The returned CTAData is baseValue with only stateName set.
			CTAData ctaData = baseValue;
			ctaData.stateName = prefabState;
			return ctaData;
		}
	}
}
