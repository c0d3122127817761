using Belsavel.Core;

namespace Belsavel.Game.OrderBoard
{
	/// <summary>
	/// The loot entry that a delivered order draws from, by the player's level.
	/// </summary>
	public class OrderBoardLootSchedule : GameContextModel<IntToIntDictionaryMessage, OrderBoardLootSchedule>
	{
		public int GetLootEntryKeyForLevel(int level)
		{
			return new IntToIntSchedule(Data.data).GetCurrentValue(level);
		}
	}
}
