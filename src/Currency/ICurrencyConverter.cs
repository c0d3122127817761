/*
 * Prorates a base fertilize cost by maturity, seconds to maturity and an interval defaulting to 1.
 */
namespace Belsavel.Currency
{
    public interface ICurrencyConverter
    {
		int ProratedFertilizeCost(int maturity, int baseFertilizeCost, int secondsToMaturity, int timeInterval = 1);
    }
}
