/*
 * Exposes localized UI text as static read-only properties, each of which looks up its key in the
 * AppStrings singleton at the moment it is read. Nothing is cached. A property returns whatever
 * text AppStrings holds for that key when called, so a caller that stores the result keeps the
 * older text. Keys are colon-separated with a leading group such as SHOP, CURRENCY or ERROR, and
 * two properties share one key. Properties named as formats come back unformatted, so filling any
 * placeholders is left to the caller.
 */
using Belsavel.Core;

namespace Belsavel.Game {
	
	/// <summary>
	/// All members are static and an instance carries no state, so constructing one gives nothing
	/// the static properties do not already provide.
	/// </summary>
	public class AppSharedStrings {

		public AppSharedStrings() {
		}
		
		#region Macaroni

		/// <summary>
		/// Every getter in this class follows the same pattern: fetch the AppStrings singleton and
		/// call StringForKey with one constant key and no arguments. No fallback is applied here,
		/// so whatever StringForKey does with a missing key is what these properties return.
		/// </summary>
		public static string ItemLockedLevelString {get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_LOCKED_LEVEL_STRING");}}
		public static string ItemLockedMaxLevelString {get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_LOCKED_MAX_LEVEL_STRING");}}
		/// <summary>
		/// Only the key is passed, so this returns the stored template as is. The caller must
		/// supply the values it expects, for instance by passing extra arguments to StringForKey
		/// the way PartsNeededItemView does.
		/// </summary>
		public static string ItemLockedMessageFormat {get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_LOCKED_MESSAGE_FORMAT");}}
		public static string ItemLimitMessageFormat {get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_LIMIT_MESSAGE_FORMAT");}}
		public static string ItemMaxMessageFormat {get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_MAX_MESSAGE_FORMAT");}}

		/// <summary>
		/// Regions mix keys from different groups, so the key prefix decides which entry is read,
		/// not the region or the property name; this one reads from SERVING.
		/// </summary>
		public static string CustomerTipStringFormat {get{return Singleton<AppStrings>.Instance.StringForKey("SERVING:CUSTOMER_TIP_FORMAT");}}
		
		public static string DiscoveryInProgressString {get{return Singleton<AppStrings>.Instance.StringForKey("COOKING:DISCOVERY_IN_PROGRESS_STRING");}}

		#endregion
		
		#region Macaroni Shared

		//Currency Shop
		public static string GemStore													{get{return Singleton<AppStrings>.Instance.StringForKey("CURRENCY:GEM_STORE");}}
		/// <summary>
		/// The gem and coin store titles read separate CURRENCY keys, so each store can be reworded
		/// on its own.
		/// </summary>
		public static string CoinStore													{get{return Singleton<AppStrings>.Instance.StringForKey("CURRENCY:COIN_STORE");}}

		/// <summary>
		/// The two purchase confirmations differ only by key, one for favor amounts and one for
		/// currency amounts, and both come back unformatted.
		/// </summary>
		public static string CurrencyPurchaseFavorAmountConfirmation		{get{return Singleton<AppStrings>.Instance.StringForKey("CURRENCY:CURRENCY_PURCHASE_FAVOR_AMOUNT_CONFIRMATION");}}
		public static string CurrencyPurchaseCurrencyAmountConfirmation	{get{return Singleton<AppStrings>.Instance.StringForKey("CURRENCY:CURRENCY_PURCHASE_CURRENCY_AMOUNT_CONFIRMATION");}}
		
		//FailMessage
		public static string FailMessageTitle								{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_TITLE");}}
		/// <summary>
		/// These bodies all sit in the ERROR group beside FailMessageTitle. Nothing in this class
		/// pairs a body with a title, so that choice is left to callers.
		/// </summary>
		public static string FailMessageBodyNotEnoughFavor					{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_NOT_ENOUGH_FAVOR");}}
		public static string FailMessageBodyNotEnoughCoins					{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_NOT_ENOUGH_COINS");}}
		public static string FailMessageBodyNotEnoughCounters				{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_NOT_ENOUGH_COUNTERS");}}
		public static string FailMessageBodyTooManyFBFriends				{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_TOO_MANY_FB_FRIENDS");}}
		public static string FailMessageBodySocialNoSelections				{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_SOCIAL_NO_SELECTIONS");}}
		public static string FailMessageBodyRepairGrocerForIngredients		{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_REPAIR_GROCER_FOR_INGREDIENTS");}}
		public static string FailMessageBodySourceNotFoundForIngredients	{get{return Singleton<AppStrings>.Instance.StringForKey("ERROR:FAIL_MESSAGE_BODY_SOURCE_NOT_FOUND_FOR_INGREDIENTS");}}

		//Settings
		public static string MobId											{get{return Singleton<AppStrings>.Instance.StringForKey("SETTINGS:MOBID");}}
		/// <summary>
		/// MobId and UserId return only the text stored for these SETTINGS keys. No identifier
		/// value or user data is read here.
		/// </summary>
		public static string UserId											{get{return Singleton<AppStrings>.Instance.StringForKey("SETTINGS:USERID");}}
		/// <summary>
		/// Returned as stored, so any version value must be inserted by the caller.
		/// </summary>
		public static string AppVersionFormat								{get{return Singleton<AppStrings>.Instance.StringForKey("SETTINGS:APP_VERSION_FORMAT");}}
		
		//Map
		public static string RepairBuilding									{get{return Singleton<AppStrings>.Instance.StringForKey("REPAIR:REPAIR_BUILDING");}}
		public static string OpeningBuilding								{get{return Singleton<AppStrings>.Instance.StringForKey("REPAIR:OPENING_BUILDING");}}

		/// <summary>
		/// This property sits under the Map heading but reads a SHOP key.
		/// </summary>
		public static string ItemStoredSuccessMessage						{get{return Singleton<AppStrings>.Instance.StringForKey("SHOP:ITEM_STORED_SUCCESS_MESSAGE");}}

		// Upsells
		public static string UpsellFavorTitle								{get{return Singleton<AppStrings>.Instance.StringForKey("UPSELL:FAVOR_TITLE");}}
		/// <summary>
		/// Upsell titles and bodies come in favor and coins pairs, each with its own key, so one
		/// upsell can be reworded without touching the other.
		/// </summary>
		public static string UpsellFavorBody								{get{return Singleton<AppStrings>.Instance.StringForKey("UPSELL:FAVOR_BODY");}}
		public static string UpsellCoinsTitle								{get{return Singleton<AppStrings>.Instance.StringForKey("UPSELL:COINS_TITLE");}}
		public static string UpsellCoinsBody								{get{return Singleton<AppStrings>.Instance.StringForKey("UPSELL:COINS_BODY");}}

		//FBConnect
		public static string FBConnectInfoString							{get{return	Singleton<AppStrings>.Instance.StringForKey("FB:CONNECT:CONNECT_INFO_STRING");}}
		/// <summary>
		/// The FB keys have three colon-separated parts: FB, then CONNECT, GIFTING or COMINGSOON,
		/// then the entry. That is one level deeper than most other keys here.
		/// </summary>
		public static string FBConnectButtonString							{get{return	Singleton<AppStrings>.Instance.StringForKey("FB:CONNECT:CONNECT_BUTTON_STRING");}}
		public static string FBLogoutButtonString							{get{return	Singleton<AppStrings>.Instance.StringForKey("FB:CONNECT:LOGOUT_BUTTON_STRING");}}
		
		//FBGifting
		public static string SocialButtonGifts														{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_BUTTON_GIFTS");}}
		public static string SocialButtonRequests													{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_BUTTON_REQUESTS");}}
		public static string SocialButtonFriends												    {get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_BUTTON_FRIENDS");}}
		public static string SocialReceivedGifts													{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_RECEIVED_GIFTS");}}
		public static string SocialSentGifts														{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_SENT_GIFTS");}}
		public static string SocialRequestedGifts													{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SOCIAL_REQUESTED_GIFTS");}}
		public static string FBInviteFriends													    {get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:INVITE_FRIENDS");}}
		public static string FBSelectFriends														{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:SELECT_FRIENDS");}}
		public static string FBRequestFromFriends													{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:REQUEST_FROM_FRIENDS");}}
		public static string FBLoginReward										        			{get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:LOGIN_REWARD");}}
		/// <summary>
		/// FBComingSoonHeader and FBComingSoon read the same key, FB:COMINGSOON:COMING_SOON_HEADER,
		/// so they always return identical text, and changing that entry affects both.
		/// </summary>
		public static string FBComingSoonHeader														{get{return Singleton<AppStrings>.Instance.StringForKey("FB:COMINGSOON:COMING_SOON_HEADER");}}
		
		//FBComingSoon
		public static string FBComingSoon														    {get{return Singleton<AppStrings>.Instance.StringForKey("FB:COMINGSOON:COMING_SOON_HEADER");}}
		/// <summary>
		/// Although placed under the FBComingSoon heading, this reads a key from the FB:GIFTING
		/// group.
		/// </summary>
		public static string FBMaxQuickServe													    {get{return Singleton<AppStrings>.Instance.StringForKey("FB:GIFTING:MAX_QUICK_SERVE");}}

		//Orderboard
		public static string OrderboardDeleteConfirmationMessage				{get{return Singleton<AppStrings>.Instance.StringForKey("ORDER_BOARD:ORDERBOARD_DELETE_CONFIRMATION_MESSAGE");}}
		
		//Quest
		public static string QuestNoQuestHeader									{get{return	Singleton<AppStrings>.Instance.StringForKey("QUEST:QUEST_NO_QUEST_HEADER");}}
		public static string QuestNoQuestMessage								{get{return	Singleton<AppStrings>.Instance.StringForKey("QUEST:QUEST_NO_QUEST_MESSAGE");}}
		
		//Grocer
		public static string GrocerRestockTimerString							{get{return	Singleton<AppStrings>.Instance.StringForKey("GROCER:GROCER_RESTOCK_TIMER_STRING");}}
		/// <summary>
		/// The restock timer text uses the GROCER group while the upgrade text uses GROCER_UPGRADE,
		/// so the two are stored in different groups.
		/// </summary>
		public static string GrocerUpgradeInfoString							{get{return	Singleton<AppStrings>.Instance.StringForKey("GROCER_UPGRADE:UPGRADE_TEXT");}}

		//Mastery
		public static string CookingMasteredItemName							{get{return	Singleton<AppStrings>.Instance.StringForKey("COOKING:COOKING_MASTERED_ITEM_NAME");}}

		//Mastery Rewards
		public static string MasteryRewardAmountItemFormat						{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_AMOUNT_ITEM_FORMAT");}}
		/// <summary>
		/// The item, serving and cook time amount formats come back unformatted, like every other
		/// property here, so the amount must be supplied by the caller.
		/// </summary>
		public static string MasteryRewardAmountServingFormat                   {get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_AMOUNT_SERVING_FORMAT");}}
		public static string MasteryRewardAmountCookTimeFormat                  {get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_AMOUNT_COOKTIME_FORMAT");}}
		public static string MasteryRewardCashString							{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_CASH_STRING");}}
		public static string MasteryRewardExpString								{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_EXP_STRING");}}
		/// <summary>
		/// Although grouped with the mastery rewards, this reads REWARDS:REWARDS_GENERAL_NAME, so
		/// its text is shared with anything else that reads that key.
		/// </summary>
		public static string MasteryRewardGeneralString							{get{return Singleton<AppStrings>.Instance.StringForKey("REWARDS:REWARDS_GENERAL_NAME");}}
		public static string MasteryRewardItemString							{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_ITEM_STRING");}}
		public static string MasteryRewardServingDisplayText					{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_SERVING_DISPLAY_TEXT"); }}
		public static string MasteryRewardServingString                         {get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_SERVING_STRING"); }}
		public static string MasteryRewardCookTimeDisplayText                   {get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_COOK_TIME_DISPLAY_TEXT"); }}
		public static string MasteryRewardCookTimeString                        {get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_COOK_TIME_STRING"); }}
		/// <summary>
		/// The bronze, silver and gold prefixes are three separate keys, and combining a prefix
		/// with an item name is done by callers.
		/// </summary>
		public static string MasteryRewardItemBronzePrefix						{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_ITEM_BRONZE_PREFIX");}}
		public static string MasteryRewardItemSilverPrefix						{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_ITEM_SILVER_PREFIX");}}
		public static string MasteryRewardItemGoldPrefix						{get{return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_ITEM_GOLD_PREFIX");}}

		//ValuePack
		public static string ValuePackPurchaseSuccessHeader						{get{return Singleton<AppStrings>.Instance.StringForKey("COMMON:SUCCESS");}}
		/// <summary>
		/// The value pack header and message read generic COMMON keys. Rewording COMMON:SUCCESS or
		/// COMMON:PURCHASE_SUCCESS_MESSAGE therefore also changes any other place that reads them.
		/// </summary>
		public static string ValuePackPurchaseSuccessMessage					{get{return Singleton<AppStrings>.Instance.StringForKey("COMMON:PURCHASE_SUCCESS_MESSAGE");}}
		public static string ValuePackPurchaseSaveAmountLabel					{get{return Singleton<AppStrings>.Instance.StringForKey("VALUE_PACK:SAVE_AMOUNT_LABEL");}}

		//used in HUD
		public static string CookButtonDefaultString							{get{return Singleton<AppStrings>.Instance.StringForKey("COOKING:COOK_BUTTON:LABEL");}}

		/// <summary>
		/// Reads the shared GENERIC_WORD:FREE entry rather than a cost-specific key.
		/// </summary>
		public static string CostValueGenericFreeString							{get{return Singleton<AppStrings>.Instance.StringForKey("GENERIC_WORD:FREE");}}

		//quest items
		public static string QuestLastChanceConfirmHeader                       {get{return Singleton<AppStrings>.Instance.StringForKey("QUEST_LAST_CHANCE_CONFIRM:TITLE_TEXT"); }}
		/// <summary>
		/// The last-chance reward texts are split by reward kind (shop item, recipe, other item),
		/// each under its own key, so the caller picks the one matching the reward.
		/// </summary>
		public static string QuestLastChanceRewardShopItem                      {get{return Singleton<AppStrings>.Instance.StringForKey("QUEST_LAST_CHANCE_REWARD:SHOP_ITEM_INFO"); }}
		public static string QuestLastChanceRewardRecipe                        {get{return Singleton<AppStrings>.Instance.StringForKey("QUEST_LAST_CHANCE_REWARD:RECIPE"); }}
		public static string QuestLastChanceRewardOtherItem                     {get{return Singleton<AppStrings>.Instance.StringForKey("QUEST_LAST_CHANCE_REWARD:OTHER_ITEM"); }}
		public static string QuestItemExpiredText                               {get{return Singleton<AppStrings>.Instance.StringForKey("QUEST_ITEM:EXPIRED:ITEM_TEXT"); }}

		// Quest Locked Recipe
		public static string CraftLockedByQuestString                          { get{ return Singleton<AppStrings>.Instance.StringForKey("COOKING:CRAFT_LOCKED_BY_QUEST_STRING"); } }
		/// <summary>
		/// Current-quest and future-quest tooltips use separate keys, and which one is shown is
		/// decided by the caller.
		/// </summary>
		public static string TooltipLockedByCurrentQuestString                 { get{ return Singleton<AppStrings>.Instance.StringForKey("COOKING:TOOLTIP_LOCKED_BY_CURRENT_QUEST_STRING"); } }
		public static string TooltipLockedByFutureQuestString                  { get{ return Singleton<AppStrings>.Instance.StringForKey("COOKING:TOOLTIP_LOCKED_BY_FUTURE_QUEST_STRING"); } }
		public static string TooltipGoToQuestString                            { get{ return Singleton<AppStrings>.Instance.StringForKey("COOKING:TOOLTIP_GO_TO_QUEST_STRING"); } }

		#endregion

	}
	
}
