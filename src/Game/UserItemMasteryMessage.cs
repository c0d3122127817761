/*
 * Protobuf record of the player's mastery on one item: its id, current level and progress toward
 * the next threshold. UserItemMastery reads and writes these fields directly.
 */
using System;
using ProtoBuf;

using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContract]
	public class UserItemMasteryMessage : ProtobufMessage
	{
		public UserItemMasteryMessage ()
		{
		}

		public UserItemMasteryMessage (int itemId)
		{
			this.itemId = itemId;
		}
		
		[ProtoMember(1)]
		public int itemId;
		
		[ProtoMember(2)]
		public int masteryLevel;
		
		[ProtoMember(3)]
		public int masteryProgress;
	}
}
