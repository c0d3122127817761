namespace Belsavel.Events
{
	/// <summary>
	/// The board's population may have changed.
	/// </summary>
	public class ChangePopulationEvent : IEvent
	{
		private static readonly ChangePopulationEvent _sharedEvent = new ChangePopulationEvent();

		public static ChangePopulationEvent GetSharedEvent()
		{
			return _sharedEvent;
		}

		public string GetEventIdentifier()
		{
			return "ChangePopulation";
		}
	}
}
