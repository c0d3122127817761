namespace Belsavel.UI
{
	/// <summary>
	/// A view controller that a ViewControllerPool makes, refreshes and lets go.
	/// </summary>
	public interface IPoolableViewController
	{
		void Present();

		void Refresh();

		void Dismiss();
	}
}
