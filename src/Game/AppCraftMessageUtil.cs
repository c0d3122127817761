using System.Linq;

namespace Belsavel.Game
{
	public static class AppCraftMessageUtil
	{
		/// <summary>
		/// The first item that is bought for coins, or the first of all when each costs gems.
		/// </summary>
		public static AppItemMessage GetFirstNonFavorItem(AppItemMessage[] items)
		{
			return items.FirstOrDefault(item => item.CellBoardItem.cost > 0) ?? items.FirstOrDefault();
		}
	}
}
