/*
 * Craft states None, Fertilized or Complete; None is 0 and the default.
 */
namespace Belsavel.GlobalCraftQueue
{
	public enum UserGlobalCraftState
	{
		None,
		Fertilized,
		Complete
	}
}
