using System.Collections.Generic;
using Belsavel.Core;

namespace Belsavel
{
	/// <summary>
	/// Several hooks on one number: each adds what it changes of the base value.
	/// </summary>
	public class SummatedIntHookList<TObject> : IHook<TObject, int>
	{
		private readonly List<IHook<TObject, int>> _hooks = new List<IHook<TObject, int>>();

		public void AddHook(IHook<TObject, int> hook)
		{
			_hooks.Add(hook);
		}

		public int GetValue(TObject target, int baseValue)
		{
			var value = baseValue;
			foreach (var hook in _hooks)
			{
				value += hook.GetValue(target, baseValue) - baseValue;
			}
			return value;
		}
	}
}
