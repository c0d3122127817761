/*
 * Internal: an item's mastery threshold and its reward descriptor.
 */
namespace Belsavel.Game.Mastery
{
	internal interface IItemMastery
	{
		int MasteryThreshold { get; }

		ItemMasteryRewardDescriptor RewardInfo { get; }
	}
}
