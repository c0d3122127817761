using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;

namespace Belsavel.Quests
{
	/// <summary>
	/// The quests of the content, and where the user stands in the ones they have started.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class QuestListMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<QuestMessage> quests = new List<QuestMessage>();
		[ProtoMember(2)]
		public List<UserQuestMessage> userQuests = new List<UserQuestMessage>();
	}

	/// <summary>
	/// A quest the user has started: whether they have seen it and finished it, and the progress
	/// of each of its tasks.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserQuestMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int questId;
		[ProtoMember(2)]
		public bool seen;
		[ProtoMember(3)]
		public bool completed;
		[ProtoMember(4)]
		public List<int> taskProgress = new List<int>();
	}
}
