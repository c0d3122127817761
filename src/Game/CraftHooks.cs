using Belsavel.Crafting;

namespace Belsavel.Game
{
	/// <summary>
	/// What changes a craft's cooking time, such as mastery; the game registers them at start.
	/// </summary>
	public static class CraftHooks
	{
		public static SummatedIntHookList<CraftMessage> maturityHooks = new SummatedIntHookList<CraftMessage>();
	}
}
