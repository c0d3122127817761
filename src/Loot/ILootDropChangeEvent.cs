/*
 * A drop event's loot hash prefix, event name and world drop position.
 */
using UnityEngine;

namespace Belsavel.Loot {
	public interface ILootDropChangeEvent {
		string LootHashPrefix();
		string EventName();
		Vector3 DropPosition();
	}
}
