using System;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// Asks before an order is discarded; the delegate runs only when the player confirms.
	/// </summary>
	public class OrderBoardDeleteConfirmViewController : MessageViewController
	{
		public OrderBoardDeleteConfirmViewController(Action deleteConfirmDelegate, AppOrderSlot orderSlot)
			: base(orderSlot.Name, AppSharedStrings.OrderboardDeleteConfirmationMessage, "MessageDialog", null, null, deleteConfirmDelegate, null, true)
		{
		}
	}
}
