/*
 * Gem reward: applying it adds its amount as favor-point currency; it shows the gem icon, and its
 * text is looked up in the string table by key on each call.
 */
using Belsavel.Core;
using Belsavel.Currency;

namespace Belsavel.Rewards
{
	/// <summary>
	/// Gems.
	/// </summary>
	public class FavorPointsReward : Reward
	{
		public FavorPointsReward(int amount) : base(amount)
		{
		}

		public override void Apply()
		{
			CurrencyManager.Instance.AddCurrency(Amount, CurrencyManager.CurrencyType.FAVORPOINTS);
		}

		public override string DisplaySpriteName()
		{
			return "icon_gem";
		}

		public override string DisplayText()
		{
			return Singleton<AppStrings>.Instance.StringForKey("MASTERY:REWARD_FAVOR_STRING");
		}
	}
}
