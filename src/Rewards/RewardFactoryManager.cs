using System.Collections.Generic;

namespace Belsavel.Rewards
{
	/// <summary>
	/// The reward factory that the game uses: the one set at start, or else the default, which
	/// makes a cash, an experience, a gem, an item and an unlock-craft reward from what the
	/// descriptor gives.
	/// </summary>
	public static class RewardFactoryManager
	{
		private class DefaultRewardFactory : IRewardFactory
		{
			public List<IReward> MakeRewardsWithDescriptor(IRewardDescriptor descriptor)
			{
				var rewards = new List<IReward>();
				if (descriptor.Cash > 0)
				{
					rewards.Add(new CashReward(descriptor.Cash));
				}
				if (descriptor.Experience > 0)
				{
					rewards.Add(new ExperienceReward(descriptor.Experience));
				}
				if (descriptor.FavorPoints > 0)
				{
					rewards.Add(new FavorPointsReward(descriptor.FavorPoints));
				}
				if (descriptor.ItemId != 0 && descriptor.ItemQuantity > 0)
				{
					rewards.Add(new ItemReward(descriptor.ItemId, descriptor.ItemQuantity, descriptor.ApplyItemReward));
				}
				if (descriptor.UnlockCraftId != 0)
				{
					rewards.Add(new UnlockCraftReward(descriptor.UnlockCraftId));
				}
				return rewards;
			}
		}

		private static readonly IRewardFactory _defaultFactory = new DefaultRewardFactory();
		private static IRewardFactory _factory;

		public static void SetFactory(IRewardFactory factory)
		{
			_factory = factory;
		}

		public static IRewardFactory GetDefaultFactory()
		{
			return _defaultFactory;
		}

		public static IRewardFactory GetFactory()
		{
			return _factory ?? _defaultFactory;
		}
	}
}
