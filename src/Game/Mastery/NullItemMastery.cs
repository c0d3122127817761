/*
 * Returned for missing levels: a threshold of 0 and a new empty reward descriptor on each read, so
 * callers need no null checks.
 */
using Belsavel.Rewards;
using Belsavel.Core;

namespace Belsavel.Game.Mastery
{
	class NullItemMastery : IItemMastery
	{
		public NullItemMastery ()
		{
		}

		// IItemMastery

		public int MasteryThreshold {
			get {
				return 0;
			}
		}

		public ItemMasteryRewardDescriptor RewardInfo {
			get {
				return new ItemMasteryRewardDescriptor ();
			}
		}
	}
}
