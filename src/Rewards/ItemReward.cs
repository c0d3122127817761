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

		public ItemReward(int itemId, int quantity) : base(quantity)
		{
			_itemId = itemId;
		}

		public override void Apply()
		{
			BoardStorageManager.Instance.StoreBoardItem(_itemId, Amount, false);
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
