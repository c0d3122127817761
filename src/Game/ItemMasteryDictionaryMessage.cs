/*
 * Serializable map from item id to that item's per-level mastery table, which ItemMasteryMap
 * reads.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class ItemMasteryDictionaryMessage : ProtobufDictionary<int, ItemMasteryPerLevelDictionaryMessage>
	{
		public ItemMasteryDictionaryMessage ()
		{
		}
	}
}
