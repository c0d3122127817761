/*
 * Lets a drop give back its LootDropMessage as base and reward.
 */
namespace Belsavel.Loot
{
	public interface ILootDropMessage
	{
		LootDropMessage BaseLootDrop();

		LootDropMessage GetLootDropReward();
	}
}
