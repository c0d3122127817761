/*
 * Turns a reward descriptor into the list of rewards it gives.
 */
using System.Collections.Generic;

namespace Belsavel.Rewards
{
	public interface IRewardFactory
	{
		List<IReward> MakeRewardsWithDescriptor(IRewardDescriptor descriptor);
	}
}
