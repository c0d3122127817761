namespace Belsavel.Items
{
	/// <summary>
	/// What changes an item's quantity, such as mastery; the game registers them at start.
	/// </summary>
	public static class ItemHooks
	{
		public static SummatedIntHookList<ItemMessage> quantityHooks = new SummatedIntHookList<ItemMessage>();
	}
}
