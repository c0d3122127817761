/*
 * Wraps a protobuf configuration message, AppConstantsMessage, in a game-context model that
 * exposes each setting as a read-only property. Most properties read a field of Data directly,
 * while some substitute an empty array or dictionary when the message field is null. The two
 * schedule properties build IntToIntSchedule objects through GetSchedule and cache them by a
 * string key. Awake subscribes a handler to the controller's context-update event that empties
 * that cache, so the next schedule read rebuilds from the current Data. OnDestroy removes the
 * handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using Belsavel.Core;
using Belsavel.Core.AppConstants;
using Belsavel.Core.Protobuf;
using Belsavel.Core.GameContext;

namespace Belsavel.Game
{
	/// <summary>
	/// Both this model and the message it wraps implement ISharedConstants, and each exposes a
	/// SharedConstants property that returns the same message-level object.
	/// </summary>
	public class AppConstants : GameContextModel<AppConstantsMessage, AppConstants>, ISharedConstants {
		#region private fields
		/// <summary>
		/// Filled lazily by GetSchedule and emptied on every game-context update, so a cached
		/// schedule only lives as long as the context it was built from.
		/// </summary>
		Dictionary<string, IntToIntSchedule> _cachedSchedules = new Dictionary<string, IntToIntSchedule>();
		#endregion

		#region public properties
		/// <summary>
		/// Only the two camera zoom properties check Data for null, returning 0 in that case; every
		/// other property dereferences Data directly.
		/// </summary>
		public float MinCameraZoom { get { return Data == null ? 0 : Data.minCameraZoom; } }
		public float MaxCameraZoom { get { return Data == null ? 0 : Data.maxCameraZoom; } }
		public int NumRewardedIngredient { get { return Data.numRewardedIngredient; } }
		/// <summary>
		/// Read through the nested shared-constants message (proto field 1) rather than from a
		/// field of this message.
		/// </summary>
		public string BackgroundPrefab { get { return SharedConstants.backgroundPrefab; } }
		public int HomeFavorButtonMinLevel { get { return Data.homeFavorButtonMinLevel; } }

		public float MaxStorageCapacityBeforeDiscard { get { return Data.maxStorageCapacityBeforeDiscard; } }
		public int LevelUpDialogMinLevel { get { return Data.levelUpDialogMinLevel; } }
		public int ShowBuyAfterLevel { get { return Data.showBuyAfterLevel; } }
		public bool IsFirstSpecialNotificationSupported { get { return Data.isFirstSpecialNotificationSupported; } }

		public int SocialPointsItemId { get { return Data.socialPointsItemId; } }
		public int SocialPointsCap { get { return Data.socialPointsCap; } }
		public int SocialPointsCleanServingCapacity { get { return Data.socialPointsCleanServingCapacity; } }
		public float SocialGemToQickServeRatio { get { return Data.socialGemToQickServeRatio; } }

		public int FacebookInitialLoginBonusFavor { get { return Data.facebookInitialLoginBonusFavor; } }
		public int FacebookMaximumRequests { get { return Data.facebookMaximumRequests; } }
		public int FbTimeLimitPerRequest { get { return Data.fbTimeLimitPerRequest; } }
		/// <summary>
		/// Negates the stored flag, so a message that never sets isFacebookNotSupported leaves its
		/// default false and Facebook counts as supported.
		/// </summary>
		public bool IsFacebookSupported { get { return !Data.isFacebookNotSupported; } }
		public int FacebookLoginDialogMinLevel { get { return Data.facebookLoginDialogMinLevel; } }
		public int FacebookFriendListPageExpirationTime { get { return Data.facebookFriendListPageExpirationTime; } }

		public bool FastSimulationDisabled { get { return Data.fastSimulationDisabled; } }
		public int AvatarEatingTime { get { return Data.avatarEatingTime; } }
		public float AvatarStepSize { get { return Data.avatarStepSize; } }
		public int AvatarStepFrequency { get { return Data.avatarStepFrequency; } }
		public float FastSimulationMultiplier { get { return Data.fastSimulationMultiplier; } }
		public int FastSimulationMinTimeElapsed { get { return Data.fastSimulationMinTimeElapsed; } }

		public float BaseNPCSpawnFrequency { get { return Data.avatarFrequency; } }
		public float MaxNPCSpawnFrequency { get { return Data.maxAvatarFrequency; } }
		public float BaseNPCHappinessRating { get { return Data.baseRating; } }
		public float MaxNPCHappinessRating { get { return Data.maxRating; } }
		public int MaxAvatarsOnBoard { get { return Data.maxAvatars; } }
		/// <summary>
		/// The cache key is the literal string, not the field, so each schedule property must use a
		/// distinct key or they would return each other's cached object.
		/// </summary>
		public IntToIntSchedule MaxAvatarsOnBoardSchedule { get { return GetSchedule("MaxAvatarsSchedule", Data.maxAvatarsSchedule); } }
		public IntToIntSchedule EatingTimeSchedule { get { return GetSchedule("EatingTimeSchedule", Data.eatingTimeSchedule); } }
		public int LootCustomerEatingTime { get { return Data.lootCustomerEatingTime; } }
		public float MaxAvatarWaitTime { get { return Data.maxAvatarWaitTime; } }
		public int DefaultCustomerArrivalProbablity { get { return Data.defaultCustomerArrivalProbablity; } }
		public bool SpawnPointDoesNotWaitOnInstantiation { get { return Data.spawnPointDoesNotWaitOnInstantiation; } }

		public int ExpansionGroundTileItemId { get { return Data.expansionGroundTileItemId; } }
		public int ExpansionWallTileItemId { get { return Data.expansionWallTileItemId; } }

		/// <summary>
		/// When the field is null, a new empty dictionary is returned on every call; otherwise the
		/// dictionary held by the message is returned as is.
		/// </summary>
		public Dictionary<int, int> ServingsPerGemSchedule { get { return Data.servingsPerGemSchedule == null ? new Dictionary<int, int>() : Data.servingsPerGemSchedule.data;} }
		/// <summary>
		/// Null arrays from the message become empty arrays, so callers can iterate without a null
		/// check; the three array properties below follow the same rule.
		/// </summary>
		public int[] NotificationSpecialCustomersIds { get { return Data.notificationSpecialCustomersIds == null ? new int[]{} : Data.notificationSpecialCustomersIds; } }
		public AppReminderNotificationScheduleMessage[] ReminderNotificationSchedule { get { return Data.appReminderNotificationSchedule == null ? new AppReminderNotificationScheduleMessage[0] : Data.appReminderNotificationSchedule; } }
		public AppNotificationScheduleMessage[] NotificationSchedules { get { return Data.notificationsSchedules == null ? new AppNotificationScheduleMessage[0] : Data.notificationsSchedules; } }
		public int NotificationReminderLapsed { get { return Data.notificationReminderLapsed; } }

		public long PreAuthNotificationSurfaceElapsed { get { return Data.preAuthNotificationSurfaceElapsed; } }
		public int PreAuthNotificationMinLevel { get { return Data.preAuthNotificationMinLevel; } }
		public int[] PreAuthNotificationLevelSchedule { get { return Data.preAuthNotificationLevelSchedule == null ? new int[]{} : Data.preAuthNotificationLevelSchedule; } }

		/// <summary>
		/// Not backed by the message at all; it looks the text up in AppStrings under a fixed key
		/// on each read.
		/// </summary>
		public string NotificationHeader { get { return AppStrings.Instance.StringForKey("LN:HEADER"); }  }

		public float RestockSpeedUpDelay { get { return Data.restockSpeedUpDelay; } }

		public int FreeFertilizeThreshold { get { return Data.freeFertilizeThreshold; } }
		public int GenericCounterItemId { get { return Data.genericCounterItemId; } }
		public bool ReplaceTooltipWithVisibleQuestTitle { get { return Data.replaceTooltipWithVisibleQuestTitle; } } 

		/// <summary>
		/// The order-board cooldown properties map to fields named differently in the message
		/// (orderDiscardRefreshTime and orderSubmitRefreshTime).
		/// </summary>
		public long OrderBoardDiscardSlotCooldown { get { return Data.orderDiscardRefreshTime; } }
		public long OrderBoardSubmitSlotCooldown { get { return Data.orderSubmitRefreshTime; } }
		public int OrderBoardSpeedupDiscardFavorCost { get { return Data.orderSpeedupDiscardFavorCost; } }
		public int OrderBoardSpeedupSubmitFavorCost { get { return Data.orderSpeedupSubmitFavorCost; } }

		public SharedConstantsMessage SharedConstants { get { return Data.SharedConstants; } }

		public int FTUETutorialId { get { return Data.ftueTutorialId; } }
		public int OrderboardTutorialId { get { return Data.orderboardTutorialId; } }
		public int MasteryPointsGrantedForCookingRecipe { get { return Data.masteryPointsGrantedForCookingRecipe; } }
		public int ItemMasteryMinLevel { get { return Data.itemMasteryMinLevel; } }

		public int AndroidAuthenticateElapse { get { return Data.androidAuthenticateElapse; } }
		public int AchievementExpansionCountOffset { get { return Data.achievementExpansionCountOffset; } }
		public int AchievementDiscoverReciptCountOffset { get { return Data.achievementDiscoverRecipeCountOffset; } }
		public int SocialPlatformAuthenticateMinLevel { get { return Data.socialPlatformAuthenticateMinLevel; } }
		#endregion

		/// <summary>
		/// Subscribes as soon as the component wakes so that no context update can leave stale
		/// schedules in the cache.
		/// </summary>
		void Awake() {
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
		}

		/// <summary>
		/// The updatedKeys argument is ignored; any update, whatever keys it touches, discards both
		/// cached schedules.
		/// </summary>
		void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys) {
			_cachedSchedules.Clear();
		}

		/// <summary>
		/// A cache hit returns the stored object. On a miss, a schedule is built from the message's
		/// dictionary, or from null when the field is absent, and stored under the key. For
		/// example, if eatingTimeSchedule is null, the first read of EatingTimeSchedule caches new
		/// IntToIntSchedule(null), and later reads return that same object until the next context
		/// update.
		/// </summary>
		IntToIntSchedule GetSchedule(string scheduleKey, IntToIntDictionaryMessage scheduleConstant) {
			if (_cachedSchedules.ContainsKey(scheduleKey)) {
				return _cachedSchedules[scheduleKey];
			}
			IntToIntSchedule schedule;
			if (scheduleConstant == null) {
				schedule = new IntToIntSchedule(null);
			} else {
				schedule = new IntToIntSchedule(scheduleConstant.data);
			}
			_cachedSchedules[scheduleKey] = schedule;
			return schedule;
		}

		/// <summary>
		/// Unsubscribing here keeps the event from invoking the handler on a destroyed component.
		/// </summary>
		protected override void OnDestroy() {
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
		}
	}

	/// <summary>
	/// Protobuf contract for the constants. Fields are identified by their ProtoMember numbers,
	/// which are grouped in blocks by feature (1–17, 100s, 200s, 1000s and onward). Changing a
	/// number on an existing field changes how previously serialized data maps onto it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppConstantsMessage : ProtobufMessage, ISharedConstants {
		/// <summary>
		/// Null unless the incoming message carries field 1.
		/// </summary>
		[ProtoMember(1)]
		public SharedConstantsMessage sharedConstants = null;
		[ProtoMember(2)]
		public float minCameraZoom;
		[ProtoMember(3)]
		public float maxCameraZoom;
		[ProtoMember(4)]
		public int numRewardedIngredient;

		[ProtoMember(5)]
		public bool fastSimulationDisabled;
		[ProtoMember(6)]
		public int avatarEatingTime;
		[ProtoMember(7)]
		public float avatarStepSize;
		[ProtoMember(8)]
		public int avatarStepFrequency;
		[ProtoMember(9)]
		public float fastSimulationMultiplier;
		[ProtoMember(10)]
		public int fastSimulationMinTimeElapsed;
		[ProtoMember(11)]
		public float maxStorageCapacityBeforeDiscard;
		[ProtoMember(12)]
		public int homeFavorButtonMinLevel;
		[ProtoMember(13)]
		public int preAuthNotificationMinLevel;
		[ProtoMember(14)]
		public int levelUpDialogMinLevel;
		[ProtoMember(15)]
		public int showBuyAfterLevel;
		[ProtoMember(16)]
		public int[] notificationSpecialCustomersIds;
		[ProtoMember(17)]
		public bool isFirstSpecialNotificationSupported;

		[ProtoMember(100)]
		public int socialPointsItemId;
		[ProtoMember(101)]
		public int socialPointsCap;
		[ProtoMember(102)]
		public int socialPointsCleanServingCapacity;
		[ProtoMember(103)]
		public float socialGemToQickServeRatio;

		/// <summary>
		/// The S8ServerDefaultValue attributes carry per-field values (20, 50, and 86400 from 3600
		/// * 24) whose handling is done outside this file.
		/// </summary>
		[S8ServerDefaultValue(20)]
		[ProtoMember(200)]
		public int facebookInitialLoginBonusFavor;
		[S8ServerDefaultValue(50)]
		[ProtoMember(201)]
		public int facebookMaximumRequests;
		[S8ServerDefaultValue(3600 * 24)]
		[ProtoMember(202)]
		public int fbTimeLimitPerRequest;
		/// <summary>
		/// Stored in negative form; the model's IsFacebookSupported turns it back into a positive
		/// flag.
		/// </summary>
		[ProtoMember(204)]
		public bool isFacebookNotSupported;		
		[ProtoMember(205)]
		public int facebookLoginDialogMinLevel;
		[ProtoMember(206)]
		public int facebookFriendListPageExpirationTime;

		[ProtoMember(1000)]
		public float avatarFrequency;
		[ProtoMember(1001)]
		public float maxAvatarFrequency;
		[ProtoMember(1002)]
		public float baseRating;
		[ProtoMember(1003)]
		public float maxRating;
		[ProtoMember(1004)]
		public int maxAvatars;
		[ProtoMember(1005)]
		public float maxAvatarWaitTime;
		[ProtoMember(1006)]
		public int defaultCustomerArrivalProbablity;
		/// <summary>
		/// These two schedule fields are only read through AppConstants.GetSchedule, which wraps
		/// their data in a cached IntToIntSchedule.
		/// </summary>
		[ProtoMember(1007)]
		public IntToIntDictionaryMessage maxAvatarsSchedule;
		[ProtoMember(1008)]
		public IntToIntDictionaryMessage eatingTimeSchedule;
		[ProtoMember(1009)]
		public int lootCustomerEatingTime;
		[ProtoMember(1010)]
		public bool spawnPointDoesNotWaitOnInstantiation;

		[ProtoMember(2000)]
		public int expansionGroundTileItemId;
		[ProtoMember(2001)]
		public int expansionWallTileItemId;

		/// <summary>
		/// Unlike the two avatar schedules, this one is exposed as a raw dictionary through
		/// ServingsPerGemSchedule and is not cached.
		/// </summary>
		[ProtoMember(3000)]
		public IntToIntDictionaryMessage servingsPerGemSchedule;
		[ProtoMember(3001)]
		public AppNotificationScheduleMessage[] notificationsSchedules;
		[ProtoMember(3002)]
		public int notificationReminderLapsed;
		[ProtoMember(3003)]
		public long preAuthNotificationSurfaceElapsed;
		[ProtoMember(3004)]
		public int[] preAuthNotificationLevelSchedule;
		[ProtoMember(3005)]
		public AppReminderNotificationScheduleMessage[] appReminderNotificationSchedule;

		[ProtoMember(4000)]
		public float restockSpeedUpDelay;

		[ProtoMember(5000)]
		public int freeFertilizeThreshold;
		[ProtoMember(5001)]
		public int genericCounterItemId;
		[ProtoMember(5002)]
		public bool replaceTooltipWithVisibleQuestTitle;

		[ProtoMember(6000)]
		public int ftueTutorialId;
		[ProtoMember(6001)]
		public int orderboardTutorialId;

		[ProtoMember(7001)]
		public long orderDiscardRefreshTime;
		[ProtoMember(7002)]
		public long orderSubmitRefreshTime;
		[ProtoMember(7003)]
		public int orderSpeedupDiscardFavorCost;
		[ProtoMember(7004)]
		public int orderSpeedupSubmitFavorCost;

		[ProtoMember(8000)]
		public int masteryPointsGrantedForCookingRecipe;
		[ProtoMember(8001)]
		public int itemMasteryMinLevel;

		[ProtoMember(9000)]
		public int androidAuthenticateElapse;
		[ProtoMember(9001)]
		public int achievementExpansionCountOffset;
		[ProtoMember(9002)]
		public int achievementDiscoverRecipeCountOffset;
		[ProtoMember(9003)]
		public int socialPlatformAuthenticateMinLevel;

		/// <summary>
		/// Gives the message the same SharedConstants accessor as the model, so code that only sees
		/// ISharedConstants can read the nested constants from either object.
		/// </summary>
		public SharedConstantsMessage SharedConstants { get { return sharedConstants; } }
	}
}
