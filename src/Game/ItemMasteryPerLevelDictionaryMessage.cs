/*
 * Serializable map from mastery level to that level's ItemMasteryMessage for one item, loaded by
 * ItemMasteryLevelMap.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class ItemMasteryPerLevelDictionaryMessage : ProtobufDictionary<int, ItemMasteryMessage>
	{
		public ItemMasteryPerLevelDictionaryMessage ()
		{
		}
	}
}
