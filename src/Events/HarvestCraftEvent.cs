namespace Belsavel.Events
{
	/// <summary>
	/// A craft was harvested.
	/// </summary>
	public class HarvestCraftEvent : IEvent
	{
		public HarvestCraftEvent(int craftId)
		{
			CraftId = craftId;
		}

		public int CraftId { get; private set; }

		public string GetEventIdentifier()
		{
			return "HarvestCraftEvent";
		}
	}
}
