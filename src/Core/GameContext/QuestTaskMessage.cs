using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.Quests;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// One task of a quest: its kind, what it counts (a craft or an item, where the kind needs one)
	/// and how many make it done.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class QuestTaskMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public QuestTaskType taskType;
		[ProtoMember(2)]
		public int targetId;
		[ProtoMember(3)]
		public int targetCount;
		[ProtoMember(4)]
		public string description;
	}
}
