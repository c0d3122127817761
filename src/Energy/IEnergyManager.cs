/*
 * Current and maximum energy, adding to it with an optional over-maximum allowance, and refill
 * timings.
 */
namespace Belsavel.Energy
{
	public interface IEnergyManager
	{
		int Energy();
		
		int MaxEnergy();
		
		int AddToEnergy(int change, bool allowOverMax);
		
		int TimeUntilNextEnergy();
		
		int TimeUntilFullEnergy();
	}
}
