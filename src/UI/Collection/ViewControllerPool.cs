using System.Collections;
using System.Collections.Generic;

namespace Belsavel.UI
{
	/// <summary>
	/// Keeps one view controller per index of its delegate's PoolCount: Refresh makes and presents
	/// the missing ones, refreshes those it has, and dismisses those past the count.
	/// </summary>
	public class ViewControllerPool<T> : IEnumerable<T> where T : IPoolableViewController
	{
		private readonly IViewControllerPoolDelegate<T> _delegate;
		private readonly List<T> _controllers = new List<T>();

		public ViewControllerPool(IViewControllerPoolDelegate<T> poolDelegate)
		{
			_delegate = poolDelegate;
		}

		public T this[int index]
		{
			get { return _controllers[index]; }
		}

		public void Refresh()
		{
			var count = _delegate.PoolCount;
			while (_controllers.Count > count)
			{
				_controllers[_controllers.Count - 1].Dismiss();
				_controllers.RemoveAt(_controllers.Count - 1);
			}
			for (var index = 0; index < count; index++)
			{
				if (index < _controllers.Count)
				{
					_delegate.RefreshPoolableViewController(_controllers[index], index);
				}
				else
				{
					var controller = _delegate.MakePoolableViewController(index);
					_controllers.Add(controller);
					controller.Present();
				}
			}
		}

		public void Clear()
		{
			foreach (var controller in _controllers)
			{
				controller.Dismiss();
			}
			_controllers.Clear();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _controllers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
