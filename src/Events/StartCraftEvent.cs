namespace Belsavel.Events
{
	/// <summary>
	/// A craft was started.
	/// </summary>
	public class StartCraftEvent : IEvent
	{
		public StartCraftEvent(int craftId)
		{
			CraftId = craftId;
		}

		public int CraftId { get; private set; }

		public string GetEventIdentifier()
		{
			return "StartCraftEvent";
		}
	}
}
