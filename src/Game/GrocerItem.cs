using Belsavel.Core;

namespace Belsavel.Game
{
	/// <summary>
	/// One ingredient on a grocer's shelf: the item and how many the shelf has left. The first
	/// taken from a full shelf starts its restock timer; when that runs out the shelf is full again.
	/// </summary>
	public class GrocerItem
	{
		private readonly UserGrocerItemMessage _message;

		public GrocerItem(AppItemMessage item, UserGrocerItemMessage message)
		{
			Item = item;
			_message = message;
			IsSelectionEnabled = true;
		}

		public AppItemMessage Item { get; private set; }

		public int ItemId
		{
			get { return Item.ItemId; }
		}

		public bool IsUnlocked
		{
			get { return Item.IsUnlocked; }
		}

		public bool IsSelectionEnabled { get; set; }

		public int Stock
		{
			get { return _message.stock; }
		}

		public int SecondsToRestock
		{
			get { return (int)System.Math.Max(0, _message.restockTime - TimeUtils.Now); }
		}

		public void TakeOne(int maxStock, int restockSeconds)
		{
			if (_message.stock >= maxStock)
			{
				_message.restockTime = TimeUtils.Now + restockSeconds;
			}
			_message.stock -= 1;
		}

		/// <summary>
		/// Fills the shelf once its timer has run out; true while it is still short.
		/// </summary>
		public bool Restock(int maxStock)
		{
			if (_message.stock < maxStock && SecondsToRestock == 0)
			{
				_message.stock = maxStock;
			}
			return _message.stock < maxStock;
		}
	}
}
