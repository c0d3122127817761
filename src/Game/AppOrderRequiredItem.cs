using Belsavel.OrderBoard;

namespace Belsavel.Game
{
	/// <summary>
	/// An item that an order asks for; what it is given is kept in the order's message.
	/// </summary>
	public class AppOrderRequiredItem
	{
		private readonly OrderRequiredItemMessage _message;

		public AppOrderRequiredItem(OrderRequiredItemMessage message)
		{
			_message = message;
		}

		public int ItemId
		{
			get { return _message.itemId; }
		}

		public int RequiredCount
		{
			get { return _message.requiredCount; }
		}

		public int FulfilledCount
		{
			get { return _message.fulfilledCount; }
			set { _message.fulfilledCount = value; }
		}

		public string Thumbnail
		{
			get { return AppItemList.Instance.LoadById(ItemId).CellBoardItem.thumbnail; }
		}
	}
}
