/*
 * String keys for local notifications; each starts with LN: and continues with colon-separated
 * parts naming a feature and a variant.
 */
namespace Belsavel.Game
{
    public static class AppNotificationStringKeys
    {
        /// <summary>
        /// Cooking keys come in a per-item form and an all-items form; the reminder and summary
        /// variants follow further down.
        /// </summary>
        public const string kCookingItem = "LN:COOKING:ITEM";
        public const string kCookingAllItems = "LN:COOKING:ALLITEMS";
        /// <summary>
        /// Grocer keys cover a single restocked item, all items restocked, and construction.
        /// </summary>
        public const string kGrocerItemRestocked = "LN:GROCER:ITEM";
        public const string kGrocerAllItemsRestocked = "LN:GROCER:ALLITEMS";
        public const string kGrocerConstructed = "LN:GROCER:CONSTRUCTED";
        public const string kExpansion = "LN:EXPANSION";
        /// <summary>
        /// Reminder keys for cooking, grocer and special customers.
        /// </summary>
        public const string kCookingReminder = "LN:COOKING:REMINDER";
        public const string kGrocerReminder = "LN:GROCER:REMINDER";
        public const string kSpecialCustomersReminder = "LN:SPECIAL_CUSTOMERS:REMINDER";
        /// <summary>
        /// Summary keys, one per feature, each ending in SUMMARY.
        /// </summary>
        public const string kCookingSummary = "LN:COOKING:SUMMARY";
        public const string kGrocerSummary = "LN:GROCER:SUMMARY";
        public const string kConstructionsSummary = "LN:CONSTRUCTIONS:SUMMARY";
        public const string kExpansionSummary = "LN:EXPANSION:SUMMARY";
        public const string kSpecialCustomersSummary = "LN:SPECIAL_CUSTOMERS:SUMMARY";
    }
}
