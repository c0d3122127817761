using System.Collections.Generic;
using Belsavel.Rewards;

namespace Belsavel.Game
{
	/// <summary>
	/// What an order slot asks of the board that holds it.
	/// </summary>
	public interface IOrderSlotDataSource
	{
		long GetCooldownForSlot(int slotId);

		bool CanCompleteSlot(int slotId);

		int GetPartialCompleteFavorCost(int slotId);

		int GetFavorCostToSpeedUpSlot(int slotId);

		List<IReward> GetLootRewards(int slotId);
	}
}
