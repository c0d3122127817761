using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// Tells the level at which the locked order board opens.
	/// </summary>
	public class OrderBoardLockedViewController : MessageViewController
	{
		public OrderBoardLockedViewController(AppItemMessage itemMessage)
			: base(itemMessage.BaseItem.name, Singleton<AppStrings>.Instance.StringForKey("ORDER_BOARD:UNLOCK_LEVEL", itemMessage.MinLevel))
		{
		}
	}
}
