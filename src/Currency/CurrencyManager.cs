using Belsavel.Core;

namespace Belsavel.Currency
{
	/// <summary>
	/// The user's cash and favor points: what they can afford, what they lack, spending and
	/// earning.
	/// </summary>
	public class CurrencyManager : Singleton<CurrencyManager>
	{
		public enum CurrencyType
		{
			CASH,
			FAVORPOINTS
		}

		private int GetCurrencyAmount(CurrencyType type)
		{
			return type == CurrencyType.CASH ? UserInfo.Instance.Cash : UserInfo.Instance.FavorAmount;
		}

		public bool CheckIfUserCanAfford(int amount, CurrencyType type)
		{
			return GetCurrencyAmount(type) >= amount;
		}

		/// <summary>
		/// How much more the user needs for the amount; 0 when they can afford it.
		/// </summary>
		public int CurrencyMissing(int amount, CurrencyType type)
		{
			return System.Math.Max(0, amount - GetCurrencyAmount(type));
		}

		/// <summary>
		/// Spends nothing and returns false when the user cannot afford the amount.
		/// </summary>
		public bool SpendCurrency(int amount, CurrencyType type)
		{
			if (!CheckIfUserCanAfford(amount, type))
			{
				return false;
			}
			AddCurrency(-amount, type);
			return true;
		}

		public void AddCurrency(int amount, CurrencyType type)
		{
			if (type == CurrencyType.CASH)
			{
				UserInfo.Instance.AddCash(amount);
			}
			else
			{
				UserInfo.Instance.AddFavorPoints(amount);
			}
		}
	}
}
