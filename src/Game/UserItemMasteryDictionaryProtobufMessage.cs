/*
 * Serializable map from item id to the player's UserItemMasteryMessage, which UserItemMasteryMap
 * reloads from.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class UserItemMasteryDictionaryProtobufMessage : ProtobufDictionary<int, UserItemMasteryMessage>
	{
		public UserItemMasteryDictionaryProtobufMessage ()
		{
		}
	}
}
