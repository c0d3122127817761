/*
 * Tells a ViewControllerPool its count, and makes or refreshes its controllers by index.
 */
namespace Belsavel.UI
{
	public interface IViewControllerPoolDelegate<T> where T : IPoolableViewController
	{
		int PoolCount { get; }

		T MakePoolableViewController(int index);

		void RefreshPoolableViewController(T controller, int index);
	}
}
