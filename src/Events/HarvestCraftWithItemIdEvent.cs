namespace Belsavel.Events
{
	/// <summary>
	/// A cell of the item, such as an appliance, had its craft harvested.
	/// </summary>
	public class HarvestCraftWithItemIdEvent : IEvent
	{
		public HarvestCraftWithItemIdEvent(int itemId)
		{
			ItemId = itemId;
		}

		public int ItemId { get; private set; }

		public string GetEventIdentifier()
		{
			return "HarvestCraftWithItemIdEvent";
		}
	}
}
