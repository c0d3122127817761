/*
 * Loot with an id and entry keys that verifies a drop event at a given time.
 */
namespace Belsavel.Loot {
	public interface IItemLoot {
		
		bool VerifyChangeEvent(ILootDropChangeEvent changeEvent, long now);
		
		string[] LootEntryKeys { get; }
		
		int Id { get; }
	}
}
