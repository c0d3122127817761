/*
 * Tracks per-item mastery. Static level tables and the player's progress come from the game
 * context into two child model components, and each harvested cell adds mastery points to its
 * product item. UserItemMasteryMap updates progress and raises events; the manager turns these
 * into its own static events, applies level rewards and broadcasts an ItemMasteryEvent.
 * InitGameContextModel must run before any handler or query, since it creates both maps and wires
 * their events. ItemMasteryInfo snapshots are cached per item and dropped when progress or context
 * data changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belsavel.Rewards;
using Belsavel.Events;
using Belsavel.Core;
using Belsavel.Crafting;
using Belsavel.Core.GameContext;

namespace Belsavel.Game.Mastery
{
	/// <summary>
	/// Copies the player's level and progress together with one level's threshold and reward at
	/// construction, so it does not follow later progress.
	/// </summary>
	public class ItemMasteryInfo
	{
		internal ItemMasteryInfo (IItemMastery itemMastery, IUserItemMastery userItemMastery)
		{
			this.MasteryLevel = userItemMastery.MasteryLevel;
			this.MasteryProgress = userItemMastery.MasteryProgress;
			this.MasteryThreshold = itemMastery.MasteryThreshold;
			this.RewardInfo = itemMastery.RewardInfo;
		}
		
		public int MasteryLevel { get; private set; }
		public int MasteryProgress { get; private set; }
		public int MasteryThreshold { get; private set; }
		public ItemMasteryRewardDescriptor RewardInfo {get; private set; }
	}

	public class ItemMasteryManager : Singleton<ItemMasteryManager>, IGameContextModel
	{
		/// <summary>
		/// Used when the configured points per cooked recipe is zero or negative.
		/// </summary>
		const int kDefaultMasteryPointGain = 1;

		/// <summary>
		/// Static mastery tables for every item, rebuilt from the ItemMastery context data by
		/// ReloadData; queries on unknown items return empty or null values instead of throwing.
		/// </summary>
		class ItemMasteryMap : GameContextModel<ItemMasteryDictionaryMessage, ItemMasteryMap>
		{
			Dictionary<int, ItemMasteryLevelMap> _itemMasteryMap = new Dictionary<int, ItemMasteryLevelMap>();

			Dictionary<int, ItemMasteryPerLevelDictionaryMessage> ItemMasteryDictionary
			{
				get
				{
					// Before any data arrives this yields an empty dictionary, so ReloadData
					// leaves the map empty.
					if (this.Data == null || this.Data.data == null)
						return new Dictionary<int, ItemMasteryPerLevelDictionaryMessage>();

					return this.Data.data;
				}
			}

			public IItemMastery GetItemMasteryAtLevel (int itemId, int masteryLevel)
			{
				if (!this.HasMasteryInfoAtLevel (itemId, masteryLevel))
					return new NullItemMastery();

				var levelMap = _itemMasteryMap [itemId];
				return levelMap.GetItemMasteryAtLevel (masteryLevel);
			}

			/// <summary>
			/// One descriptor per level index from 0 to count-1; a level missing from the table
			/// fills its slot with NullItemMastery's empty descriptor. For keys {0,1,2} the array
			/// has 3 entries.
			/// </summary>
			public IRewardDescriptor[] GetRewardsForItem (int itemId)
			{
				if (!this.HasMasteryInfo(itemId))
					return new IRewardDescriptor[0];

				var levelMap = _itemMasteryMap [itemId];
				int maxMasteryLevel = levelMap.GetMaxMasteryLevel ();

				var rewards = new IRewardDescriptor[maxMasteryLevel];
				for (int level = 0; level < maxMasteryLevel; ++level) {
					rewards[level] = levelMap.GetItemMasteryAtLevel (level).RewardInfo;
				}

				return rewards;
			}

			/// <summary>
			/// 0 means the item has no table; otherwise this is the level count, the highest key
			/// plus one.
			/// </summary>
			public int GetMaxItemMasteryLevel (int itemId)
			{
				if (!this.HasMasteryInfo (itemId))
					return 0;

				var levelMap = _itemMasteryMap [itemId];
				return levelMap.GetMaxMasteryLevel ();
			}

			public bool HasMasteryInfoAtLevel (int itemId, int masteryLevel)
			{
				if (!this.HasMasteryInfo (itemId))
					return false;

				var levelMap = _itemMasteryMap [itemId];
				return levelMap.HasItemMasteryAtLevel (masteryLevel);
			}

			public bool HasMasteryInfo (int itemId)
			{
				return _itemMasteryMap.ContainsKey (itemId);
			}

			public void ReloadData ()
			{
				// Clearing first drops items that are no longer in the data.
				_itemMasteryMap.Clear ();

				foreach (var entry in this.ItemMasteryDictionary) {
					int itemId = entry.Key;
					var protobufMessage = entry.Value;
					var levelMap = new ItemMasteryLevelMap (protobufMessage);
					_itemMasteryMap.Add (itemId, levelMap);
				}
			}
		}

		/// <summary>
		/// The player's per-item level and progress from the UserItemMastery context data;
		/// GainMasteryPoints changes these records in place and raises the two events.
		/// </summary>
		class UserItemMasteryMap : GameContextModel<UserItemMasteryDictionaryProtobufMessage, UserItemMasteryMap>
		{
			Dictionary<int, IUserItemMastery> _userItemMasteryDictionary = new Dictionary<int, IUserItemMastery>();

			public delegate void UserItemMasteryUpdatedCallback (int itemId, int masteryGained, 
			                                                     int levelBefore, int levelAfter, 
			                                                     int progressBefore, int progressAfter);

			// called *any time* progress changes
			public event UserItemMasteryUpdatedCallback UserItemMasteryUpdated = delegate {};

			// called *only when reaching a new level*
			public event UserItemMasteryUpdatedCallback UserItemMasteryLevelGained = delegate {};

			Dictionary<int, UserItemMasteryMessage> UserItemMasteryDictionary
			{
				get
				{
					if (this.Data == null || this.Data.data == null)
						return new Dictionary<int, UserItemMasteryMessage>();
					
					return this.Data.data;
				}
			}

			public IUserItemMastery GetUserItemMastery (int itemId)
			{
				if (!this.HasUserItemMastery (itemId))
					return new NullUserItemMastery();

				return _userItemMasteryDictionary [itemId];
			}

			public bool HasUserItemMastery (int itemId)
			{
				return _userItemMasteryDictionary.ContainsKey (itemId);
			}
			
			/// <summary>
			/// Adds the points, and on reaching the threshold raises the level by one and resets
			/// progress to 0, discarding any excess. Example: progress 4, threshold 5, gain 3 gives
			/// 7 ≥ 5, so the level rises and progress becomes 0. At most one level is gained per
			/// call, and the result is always true.
			/// </summary>
			public bool GainMasteryPoints (int itemId, int masteryPoints, int masteryThreshold)
			{
				if (!this.HasUserItemMastery (itemId)) {
					// A first gain creates a record at level 0. It goes only into this dictionary
					// and not into Data, so ReloadData replaces it with whatever the context data
					// holds.
					_userItemMasteryDictionary[itemId] = new UserItemMastery(itemId);
				}
				
				var itemMastery = this.GetUserItemMastery (itemId);
				var masteryLevelBefore = itemMastery.MasteryLevel;
				var masteryProgressBefore = itemMastery.MasteryProgress;
				itemMastery.MasteryProgress += masteryPoints;
					
				// A threshold of 0 makes any gain, even 0 points, count as a level.
				bool isLevelGained = itemMastery.MasteryProgress >= masteryThreshold;
				
				if (isLevelGained) {
					itemMastery.MasteryLevel += 1;
					itemMastery.MasteryProgress = 0;
				}

				// Updated fires on every call and before LevelGained; both receive the level and
				// progress after the change.
				this.UserItemMasteryUpdated (
					itemId, 
					masteryPoints, 
					masteryLevelBefore, 
					itemMastery.MasteryLevel,
					masteryProgressBefore,
					itemMastery.MasteryProgress
				);

				if (isLevelGained) {
					this.UserItemMasteryLevelGained (
						itemId, 
						masteryPoints, 
						masteryLevelBefore,
						itemMastery.MasteryLevel,
						masteryProgressBefore,
						itemMastery.MasteryProgress
					);
				}
					
				return true;
			}

			public void ReloadData ()
			{
				// Each UserItemMastery wraps the context's own message object, so later gains
				// write into that message.
				_userItemMasteryDictionary.Clear ();

				foreach (var entry in this.UserItemMasteryDictionary) {
					int itemId = entry.Key;
					var protobufMessage = entry.Value;
					UserItemMastery userItemMastery;

					userItemMastery = new UserItemMastery(protobufMessage);
					_userItemMasteryDictionary [itemId] = userItemMastery;
				}
			}
		}

		/// <summary>
		/// Running best recurring bonuses over completed levels, built by GetUserRecurringRewards.
		/// </summary>
		private struct RecurringRewards {
			public IntPercent incomePercent;
			public IntPercent maturityPercent;
		}
		
	    public delegate void ItemMasteryUpdatedCallback (int itemId, ItemMasteryInfo masteryInfo);
	    public delegate void ItemMasteryLevelGainedCallback (int itemId, ItemMasteryInfo masteryInfo, List<IReward> rewardsApplied);

		// called when item mastery progress changes
	    public static event ItemMasteryUpdatedCallback ItemMasteryUpdated = delegate {};

		// called when mastery level is gained, use to show new level reward
	    public static event ItemMasteryLevelGainedCallback ItemMasteryLevelGained = delegate {};
		
		// called after new mastery info is loaded from the server
	    public static event Action UserItemMasteryUpdatedFromServer = delegate {};

		ItemMasteryMap _itemMasteryMap;
		UserItemMasteryMap _userItemMasteryMap;

		/// <summary>
		/// Per-item snapshots from GetMasteryInfoForItem; cleared on every context update and per
		/// item after a gain.
		/// </summary>
		Dictionary<int, ItemMasteryInfo> _masteryInfoCache = new Dictionary<int, ItemMasteryInfo>();
		
		private int MasteryPointsGainedFromCooking 
		{ 
			get 
			{ 
				int masteryPointsGrantedForCookingRecipe = AppConstants.Instance.MasteryPointsGrantedForCookingRecipe;
				
				// A zero or negative configured value falls back to 1 point.
				if (masteryPointsGrantedForCookingRecipe <= 0)
					return kDefaultMasteryPointGain;
				else 
					return masteryPointsGrantedForCookingRecipe;
			} 
		}
		
		/// <summary>
		/// Subscribes to context updates and harvests. The map events are wired later in
		/// InitGameContextModel, and OnDestroy removes all of these subscriptions.
		/// </summary>
		void Awake ()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
				
			HarvestCraftModel.CellHarvested += HandleCellHarvested;
		}

		protected override void OnDestroy ()
		{
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			HarvestCraftModel.CellHarvested -= HandleCellHarvested;

			if (_userItemMasteryMap != null) {
				_userItemMasteryMap.UserItemMasteryLevelGained -= HandleUserItemMasteryLevelGained;
				_userItemMasteryMap.UserItemMasteryUpdated -= HandleUserItemMasteryUpdated;
			}

			base.OnDestroy ();
		}

		/// <summary>
		/// Reloads only the maps whose keys changed, but on every context update it clears the
		/// cache and raises UserItemMasteryUpdatedFromServer. It uses both maps directly, so
		/// InitGameContextModel must already have run.
		/// </summary>
		void HandleOnGameContextUpdated (Dictionary<string, object> updatedKeys)
		{
			if (updatedKeys.ContainsKey ("UserItemMastery")) {
				_userItemMasteryMap.ReloadData ();
			}

			if (updatedKeys.ContainsKey ("ItemMastery")) {
				_itemMasteryMap.ReloadData();
			}

			_masteryInfoCache.Clear ();
			UserItemMasteryUpdatedFromServer ();
		}

		public bool MeetsMinLevel ()
		{
			return UserInfo.Instance.Level >= AppConstants.Instance.ItemMasteryMinLevel;
		}

		/// <summary>
		/// Returns false below the player level gate. It returns true at max level, where the table
		/// has no entry because the level count is the highest key plus one. Otherwise it is true
		/// only if the table has the player's current level.
		/// </summary>
		public bool HasMasteryInfo (int itemId)
		{
			if (!this.MeetsMinLevel ())
				return false;

			if (this.IsMaxMasteryLevel (itemId))
				return true;

			var userItemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var masteryLevel = userItemMastery.MasteryLevel;
			return _itemMasteryMap.HasMasteryInfoAtLevel (itemId, masteryLevel);
		}

		public bool IsMaxMasteryLevel (int itemId)
		{
			var userItemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var maxLevel = _itemMasteryMap.GetMaxItemMasteryLevel (itemId);
			// A maxLevel of 0 means the item has no table and must not count as maxed. With keys
			// {0,1,2} the max is 3, so a player at level 3 is maxed.
			return userItemMastery.MasteryLevel >= maxLevel && maxLevel != 0;
		}

		public ItemMasteryInfo GetMasteryInfoForItem (int itemId)
		{
			// Cache entries are dropped on context updates and after gains, so a hit still
			// reflects the current level.
			if (_masteryInfoCache.ContainsKey (itemId)) {
				return _masteryInfoCache [itemId];
			}

			var userItemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var itemMastery = _itemMasteryMap.GetItemMasteryAtLevel (itemId, userItemMastery.MasteryLevel);
			_masteryInfoCache [itemId] = new ItemMasteryInfo (itemMastery, userItemMastery);

			return _masteryInfoCache [itemId];
		}

		/// <summary>
		/// Uncached snapshot that pairs one chosen level's threshold and rewards with the player's
		/// current level and progress; the level-gain handler uses it for the level just completed.
		/// </summary>
		ItemMasteryInfo GetMasteryInfoForItem (int itemId, int level)
		{
			var userItemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var itemMastery = _itemMasteryMap.GetItemMasteryAtLevel (itemId, level);
			return new ItemMasteryInfo (itemMastery, userItemMastery);
		}

		/// <summary>
		/// Drops the cached entry so the public overload rebuilds it and stores the fresh snapshot.
		/// </summary>
		ItemMasteryInfo GetNonCachedMasteryInfoForItem (int itemId)
		{
			_masteryInfoCache.Remove (itemId);
			return this.GetMasteryInfoForItem (itemId);
		}

		public float GetIncomeMultiplier (int itemId) 
		{
			RecurringRewards recurringRewards = this.GetUserRecurringRewards (itemId);
			return recurringRewards.incomePercent.Multiplier;
		}

		public float GetMaturityMultiplier (int itemId) 
		{
			RecurringRewards recurringRewards = this.GetUserRecurringRewards (itemId);
			return recurringRewards.maturityPercent.Multiplier;
		}

		/// <summary>
		/// Walks each completed level from 0 to current-1, keeping the largest income percent and
		/// the smallest maturity percent seen, starting from default IntPercent values. A player at
		/// level 0 gets the defaults.
		/// </summary>
		RecurringRewards GetUserRecurringRewards (int itemId)
		{
			var userItemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var rewards = new RecurringRewards {incomePercent = new IntPercent(), maturityPercent = new IntPercent()};
			for (int level = 0; level < userItemMastery.MasteryLevel; level++) {
				var masteryInfo = _itemMasteryMap.GetItemMasteryAtLevel (itemId, level);
				rewards.incomePercent = IntPercent.Max (rewards.incomePercent, masteryInfo.RewardInfo.RecurringIncomePercent);
				rewards.maturityPercent = IntPercent.Min (rewards.maturityPercent, masteryInfo.RewardInfo.RecurringMaturityPercent);
			}
			return rewards;
		}

		public IRewardDescriptor[] GetRewardsForItem (int itemId)
		{
			return _itemMasteryMap.GetRewardsForItem (itemId);
		}

		// MARK HarvestCraftModel Observer
		
		public void HandleCellHarvested (ulong cellId, int craftId, int productItemId)
		{
			// Each harvested cell credits its product item; cellId and craftId are unused.
			GainMasteryPoints (productItemId, this.MasteryPointsGainedFromCooking);
		}
		
		/// <summary>
		/// Checks in order: the player level gate, the item already at or past its level count, and
		/// no table entry at the current level. The threshold is read from the current level before
		/// these checks run.
		/// </summary>
		void GainMasteryPoints (int itemId, int masteryPoints)
		{
			var itemMastery = _userItemMasteryMap.GetUserItemMastery (itemId);
			var itemMasteryInfo = _itemMasteryMap.GetItemMasteryAtLevel (itemId, itemMastery.MasteryLevel);

			if (!this.MeetsMinLevel ())
				return;

			var maxMasteryLevel = _itemMasteryMap.GetMaxItemMasteryLevel (itemId);
			// Items with no table have a count of 0, so they stop here.
			if (itemMastery.MasteryLevel >= maxMasteryLevel)
				return;
			
			if (!_itemMasteryMap.HasMasteryInfoAtLevel (itemId, itemMastery.MasteryLevel))
				return;

			if (!_userItemMasteryMap.GainMasteryPoints (itemId, masteryPoints, itemMasteryInfo.MasteryThreshold))
				return;

			// The Updated handler already refreshed this entry during the call above; removing it
			// leaves the next GetMasteryInfoForItem to rebuild it.
			_masteryInfoCache.Remove (itemId);
		}
		
		// MARK ItemMasteryMap/UserItemMasteryMap Observer

		// called when *any* update to user item mastery has been made
		void HandleUserItemMasteryUpdated (int itemId, int masteryGained, int levelBefore, int levelAfter, 
		                                   int progressBefore, int progressAfter)
		{
			// Rebuilds the snapshot so listeners receive the new level's threshold and the reset
			// progress.
			var itemMasteryInfo = this.GetNonCachedMasteryInfoForItem (itemId);
		    ItemMasteryUpdated (itemId, itemMasteryInfo);
		}

		// called when user item mastery has leveled up
		void HandleUserItemMasteryLevelGained (int itemId, int masteryGained, int levelBefore, int levelAfter, 
		                                       int progressBefore, int progressAfter)
		{
			// levelBefore selects the level just completed, and that level's rewards are granted;
			// the snapshot still carries the new level and progress 0.
			var masteryInfo = GetMasteryInfoForItem (itemId, levelBefore);
			var rewards = ItemMasteryRewardsFactory.Instance.MakeRewardsWithDescriptor (masteryInfo.RewardInfo);
			// Each reward is applied before ItemMasteryLevelGained listeners receive the list.
			foreach (IReward reward in rewards) {
				reward.Apply ();
			}

			ItemMasteryLevelGained (itemId, masteryInfo, rewards);

			// Broadcast last, after rewards and the static event, with the new level.
			EventManager.BroadcastEvent (new ItemMasteryEvent (itemId, levelAfter));
		}

		/// <summary>
		/// Creates one child GameObject per map and binds each to the context key that
		/// HandleOnGameContextUpdated checks, using the System cache type for static tables and
		/// User for player progress. It then subscribes to the user map's events, which OnDestroy
		/// removes.
		/// </summary>
		public void InitGameContextModel (GameContextController gcController)
		{
			GameObject itemMasteryMapContainer = this.transform.AddChild ("ItemMasteryMap");
			_itemMasteryMap = itemMasteryMapContainer.AddComponent<ItemMasteryMap> ();
			_itemMasteryMap.propertyName = "ItemMastery";
			_itemMasteryMap.optional = true;
			_itemMasteryMap.InitGameContextModel(gcController);
			_itemMasteryMap.cacheType = CacheDataType.System;

			GameObject itemMasteryContainer = this.transform.AddChild ("UserItemMasteryMap");
			_userItemMasteryMap = itemMasteryContainer.AddComponent<UserItemMasteryMap> ();
			_userItemMasteryMap.propertyName = "UserItemMastery";
			_userItemMasteryMap.optional = true;
			_userItemMasteryMap.InitGameContextModel(gcController);
			_userItemMasteryMap.cacheType = CacheDataType.User;

			_userItemMasteryMap.UserItemMasteryLevelGained += HandleUserItemMasteryLevelGained;
			_userItemMasteryMap.UserItemMasteryUpdated += HandleUserItemMasteryUpdated;
		}
	}
}
