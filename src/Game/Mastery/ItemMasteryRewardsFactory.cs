/*
 * Builds the reward list for one mastery level. The shared reward factory turns the descriptor
 * into its general rewards, and this adds a RecurringIncomeReward and a RecurringMaturityReward
 * for any recurring percent that is not empty.
 */
using System.Collections.Generic;
using Belsavel.Rewards;

namespace Belsavel.Game.Mastery
{
	public class ItemMasteryRewardsFactory : Singleton<ItemMasteryRewardsFactory>
	{
		public ItemMasteryRewardsFactory ()
		{
		}

		public List<IReward> MakeRewardsWithDescriptor (ItemMasteryRewardDescriptor descriptor) {
			var rewards = RewardFactoryManager.GetFactory ().MakeRewardsWithDescriptor (descriptor);

			if (!descriptor.RecurringIncomePercent.IsEmpty) {
				rewards.Add(new RecurringIncomeReward(descriptor.RecurringIncomePercent));
			}

			if (!descriptor.RecurringMaturityPercent.IsEmpty) {
				rewards.Add(new RecurringMaturityReward(descriptor.RecurringMaturityPercent));
			}

			return rewards;
		}
	}
}
