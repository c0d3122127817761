using System;

namespace Belsavel.Currency
{
	/// <summary>
	/// The game's prices in gems for time.
	/// </summary>
	public class AppCurrencyConverter : ICurrencyConverter
	{
		/// <summary>
		/// The base cost in proportion to the time left of the whole maturity, rounded up, with the
		/// time left counted in whole intervals. Example: base 10, maturity 600, 150 s left gives 3.
		/// </summary>
		public int ProratedFertilizeCost(int maturity, int baseFertilizeCost, int secondsToMaturity, int timeInterval = 1)
		{
			if (secondsToMaturity <= 0)
			{
				return 0;
			}
			if (maturity <= 0)
			{
				return baseFertilizeCost;
			}
			var interval = Math.Max(1, timeInterval);
			var timeLeft = Math.Min(maturity, (secondsToMaturity + interval - 1) / interval * interval);
			return (int)Math.Ceiling((double)baseFertilizeCost * timeLeft / maturity);
		}

		/// <summary>
		/// The social points that stand for a gem cost, at the constants' rate, rounded up.
		/// </summary>
		public static int QickServeAmountForGem(int gems)
		{
			return (int)Math.Ceiling(gems * Game.AppConstants.Instance.SocialGemToQickServeRatio);
		}
	}
}
