/*
 * Turns an item mastery message into a reward description: the constructor copies the message's
 * reward fields into properties with private setters, so they stay fixed once built. Every other
 * reward kind the interface asks for is a constant.
 */
using System;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Rewards;

namespace Belsavel.Game.Mastery {
    [Serializable]
    public class ItemMasteryRewardDescriptor : IRewardDescriptor
    {
        /// <summary>
        /// Leaves every settable property at its default, which is zero for the ints and the
        /// default IntPercent for the two percentages.
        /// </summary>
        public ItemMasteryRewardDescriptor()
        {
        }

        public ItemMasteryRewardDescriptor(ItemMasteryMessage itemMasteryMsg)
        {
            Cash = itemMasteryMsg.rewardCash;
            FavorPoints = itemMasteryMsg.rewardFavorPoints;
            Experience = itemMasteryMsg.rewardExperience;
            ItemId = itemMasteryMsg.rewardItemId;
            // Only the two craft percentages are wrapped in IntPercent; the other reward fields
            // are copied as plain ints.
            RecurringIncomePercent = new IntPercent(itemMasteryMsg.rewardCraftIncomePercent);
            RecurringMaturityPercent = new IntPercent(itemMasteryMsg.rewardCraftMaturityPercent);
        }
        public IntPercent RecurringIncomePercent { get; private set; }
        public IntPercent RecurringMaturityPercent { get; private set; }
        public int Cash { get; private set; }
        public int FavorPoints { get; private set; }
        public int Experience { get; private set; }
        public int ItemId { get; private set; }
        
        public bool ApplyItemReward
        {
            get { return true; }
        }

        public int Cash2
        {
            get { return 0; }
        }

        public int Food
        {
            get { return 0; }
        }

        public int Stars
        {
            get { return 0; }
        }

        public int Energy
        {
            get { return 0; }
        }

        /// <summary>
        /// Fixed at one, so each reward grants a single unit of ItemId.
        /// </summary>
        public int ItemQuantity
        {
            get { return 1; }
        }

        /// <summary>
        /// Constant false whatever the message holds.
        /// </summary>
        public bool CheckStorageCapacity
        {
            get { return false; }
        }
        
        public int UnlockItemId
        {
            get { return 0; }
        }

        public int UnlockCraftId
        {
            get { return 0; }
        }

        public int UnlockExpansionId {
            get { return 0; }
        }
    }
}
