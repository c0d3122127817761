/*
 * Supplies the energy recovery time and the energy increment amount.
 */
namespace Belsavel.Energy
{
	public interface IEnergyDataSource
	{
		int EnergyRecoveryTime();

		int EnergyIncrement();
	}
}
