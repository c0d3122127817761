/*
 * Carries the item id and quantity of a storage gain. Listeners get it under the "GainItemEvent"
 * identifier.
 */
namespace Belsavel.Events
{
	/// <summary>
	/// Items went into storage.
	/// </summary>
	public class GainItemEvent : IEvent
	{
		public GainItemEvent(int itemId, int quantity)
		{
			ItemId = itemId;
			Quantity = quantity;
		}

		public int ItemId { get; private set; }

		public int Quantity { get; private set; }

		public string GetEventIdentifier()
		{
			return "GainItemEvent";
		}
	}
}
