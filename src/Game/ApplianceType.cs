/*
 * Implicit values run from None at 0 to Expresso at 4; Mixer is 16 and Blender is 64.
 */
namespace Belsavel.Game
{
	public enum ApplianceType
	{
		None = 0,
		Oven,
		FancyOven,
		Stove,
        Expresso,
		Mixer = 16,
        Blender = 64
	}
}
