namespace Belsavel.Events
{
	/// <summary>
	/// The walls are to take the wall item picked in the shop.
	/// </summary>
	public class EnterWallEditModeEvent : IEvent
	{
		public EnterWallEditModeEvent(int itemId)
		{
			ItemId = itemId;
		}

		public int ItemId { get; private set; }

		public string GetEventIdentifier()
		{
			return "EnterWallEditModeEvent";
		}
	}
}
