namespace Belsavel.Events
{
	/// <summary>
	/// An order of the order board was delivered.
	/// </summary>
	public class CompleteOrderEvent : IEvent
	{
		private static readonly CompleteOrderEvent _sharedEvent = new CompleteOrderEvent();

		public static CompleteOrderEvent GetSharedEvent()
		{
			return _sharedEvent;
		}

		public string GetEventIdentifier()
		{
			return "CompleteOrder";
		}
	}
}
