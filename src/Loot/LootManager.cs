using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.Loot
{
	/// <summary>
	/// A loot entry: how many drops it gives, and the drops it picks them from.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LootEntryMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int dropCount;
		[ProtoMember(2)]
		public List<LootDropMessage> drops = new List<LootDropMessage>();
	}

	[Serializable]
	[ProtoContractTemplate]
	public class LootEntryDictionaryMessage : ProtobufDictionary<int, LootEntryMessage>
	{
	}

	/// <summary>
	/// The loot entries of the game context, by key. A selection is drawn by weight from a hash,
	/// so the same hash draws the same drops again.
	/// </summary>
	public class LootManager : GameContextModel<LootEntryDictionaryMessage, LootManager>
	{
		/// <summary>
		/// Adds the drawn drops to the list; an unknown key draws nothing.
		/// </summary>
		public void SelectLootForLootEntry(int lootEntryKey, string hash, List<ILootDropMessage> lootDrops)
		{
			LootEntryMessage entry;
			if (Data == null || !Data.data.TryGetValue(lootEntryKey, out entry))
			{
				return;
			}
			var totalWeight = 0;
			foreach (var drop in entry.drops)
			{
				totalWeight += drop.weight;
			}
			if (totalWeight <= 0)
			{
				return;
			}
			var random = new Random(StableHash(hash));
			for (var i = 0; i < entry.dropCount; i++)
			{
				var roll = random.Next(totalWeight);
				foreach (var drop in entry.drops)
				{
					roll -= drop.weight;
					if (roll < 0)
					{
						lootDrops.Add(drop);
						break;
					}
				}
			}
		}

		private static int StableHash(string text)
		{
			var hash = 17;
			foreach (var character in text)
			{
				hash = unchecked(hash * 31 + character);
			}
			return hash;
		}
	}
}
