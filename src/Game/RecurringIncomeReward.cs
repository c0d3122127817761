/*
 * Describes a level's recurring income bonus for reward lists, with a fixed servings icon and
 * shared text from AppSharedStrings. Count reports the percent rounded through
 * IntPercent.RoundedValue. ItemMasteryRewardsFactory adds one whenever a level's income percent is
 * not empty.
 */
using Belsavel.Core;
using Belsavel.Rewards;

namespace Belsavel.Game
{
	public class RecurringIncomeReward : IReward
	{
		private IntPercent _rewardPercent;

		public RecurringIncomeReward (IntPercent rewardPercent)
		{
			_rewardPercent = rewardPercent;
		}

		public void Apply ()
		{
		}

		public string DisplaySpriteName ()
		{
			return "icon_servings.png";
		}

		public string DisplayInteractiveSpriteName ()
		{
			return this.DisplaySpriteName ();
		}

		public string DisplayText ()
		{
			return AppSharedStrings.MasteryRewardServingDisplayText;
		}

		public int Count ()
		{
			return _rewardPercent.RoundedValue;
		}

		public string InteractiveSoundName {
			get {
				return "TODO";
			}
			set {
			}
		}

		public string DisplaySpriteNameLarge {
			get {
				return "TODO";
			}
			set {
			}
		}

		public int RewardPositionCategory ()
		{
			return 0;
		}
	}
}
