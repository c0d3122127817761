/*
 * Experience reward: applying it adds its amount to the user's experience; it shows the XP icon
 * and the shared mastery experience text.
 */
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.Rewards
{
	public class ExperienceReward : Reward
	{
		public ExperienceReward(int amount) : base(amount)
		{
		}

		public override void Apply()
		{
			UserInfo.Instance.AddExperience(Amount);
		}

		public override string DisplaySpriteName()
		{
			return "icon_xp";
		}

		public override string DisplayText()
		{
			return AppSharedStrings.MasteryRewardExpString;
		}
	}
}
