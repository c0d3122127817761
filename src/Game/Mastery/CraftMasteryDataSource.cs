namespace Belsavel.Game.Mastery
{
	/// <summary>
	/// How far the user has mastered what a craft makes, and the badge of that level.
	/// </summary>
	public class CraftMasteryDataSource
	{
		private readonly int _itemId;

		public CraftMasteryDataSource(int itemId)
		{
			_itemId = itemId;
		}

		public int MasteryCurrentLevel
		{
			get { return ItemMasteryManager.Instance.GetMasteryInfoForItem(_itemId).MasteryLevel; }
		}

		public string MasteryCurrentLevelIcon
		{
			get { return MasteryLevelIcon(MasteryCurrentLevel); }
		}

		public static string MasteryLevelIcon(int level)
		{
			return string.Format("icon_mastery_{0}.png", level);
		}
	}
}
