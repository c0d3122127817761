/*
 * Cash reward: applying it adds its amount as cash currency; it shows the coin icon and the shared
 * mastery cash text.
 */
using Belsavel.Currency;
using Belsavel.Game;

namespace Belsavel.Rewards
{
	public class CashReward : Reward
	{
		public CashReward(int amount) : base(amount)
		{
		}

		public override void Apply()
		{
			CurrencyManager.Instance.AddCurrency(Amount, CurrencyManager.CurrencyType.CASH);
		}

		public override string DisplaySpriteName()
		{
			return "icon_coin";
		}

		public override string DisplayText()
		{
			return AppSharedStrings.MasteryRewardCashString;
		}
	}
}
