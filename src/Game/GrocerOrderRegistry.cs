using System.Collections.Generic;

namespace Belsavel.Game
{
	/// <summary>
	/// The order of the built grocers, by item id, as the shared grocer model lists their shops.
	/// </summary>
	public static class GrocerOrderRegistry
	{
		private static readonly List<int> _grocerItemIds = new List<int>();

		public static void Register(IEnumerable<int> grocerItemIds)
		{
			_grocerItemIds.Clear();
			_grocerItemIds.AddRange(grocerItemIds);
		}

		public static int IndexOfGrocerOrder(int grocerItemId)
		{
			return _grocerItemIds.IndexOf(grocerItemId);
		}
	}
}
