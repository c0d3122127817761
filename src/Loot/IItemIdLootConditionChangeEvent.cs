/*
 * A change event's primary and secondary item ids, used for loot conditions.
 */
namespace Belsavel.Loot
{
	public interface IItemIdLootConditionChangeEvent
	{
		int ItemId { get; }
		int SecondaryItemId { get; }
	}
}
