namespace Belsavel.UI
{
	/// <summary>
	/// Listens to a view's events; each event has its own interface.
	/// </summary>
	public interface IViewEventSubscriber
	{
	}
}
