using Belsavel.CellBoard;
using Belsavel.Game;

namespace Belsavel.Rewards
{
	/// <summary>
	/// Items that go to storage.
	/// </summary>
	public class ItemReward : Reward
	{
		private readonly int _itemId;
		private readonly bool _storesItem;

		/// <summary>
		/// A reward that does not store the item only shows an item that is stored already.
		/// </summary>
		public ItemReward(int itemId, int quantity, bool storesItem = true) : base(quantity)
		{
			_itemId = itemId;
			_storesItem = storesItem;
		}

		public override void Apply()
		{
			if (_storesItem)
			{
				BoardStorageManager.Instance.StoreBoardItem(_itemId, Amount, false);
			}
		}

		public override string DisplaySpriteName()
		{
			return AppItemList.Instance.LoadById(_itemId).CellBoardItem.thumbnail;
		}

		public override string DisplayText()
		{
			return AppItemList.Instance.LoadById(_itemId).BaseItem.name;
		}
	}
}
