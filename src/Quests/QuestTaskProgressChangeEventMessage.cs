/*
 * Holds the two change events the quest code queues on the change event controller: a task's new
 * progress and a quest's closing. Each wraps a fresh ChangeEventMessage in field 1, marked
 * required, and exposes it through the IChangeEvent property.
 */
using System;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Quests
{
	/// <summary>
	/// A quest task's new progress.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class QuestTaskProgressChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int questId;
		/// <summary>
		/// The task's position in its quest message's task list, as found by IndexOf in QuestTask;
		/// -1 if the message is not in that list.
		/// </summary>
		[ProtoMember(3)]
		public int taskIndex;
		[ProtoMember(4)]
		public int progress;

		/// <summary>
		/// Parameterless constructor for deserialization; it leaves changeEventMessage null.
		/// </summary>
		public QuestTaskProgressChangeEventMessage()
		{
		}

		public QuestTaskProgressChangeEventMessage(int questId, int taskIndex, int progress)
		{
			this.changeEventMessage = new ChangeEventMessage();
			this.questId = questId;
			this.taskIndex = taskIndex;
			this.progress = progress;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}

	/// <summary>
	/// A quest the user finished, or gave up once it expired, with whether they bought its reward.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class QuestCompleteChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int questId;
		[ProtoMember(3)]
		public bool boughtReward;

		public QuestCompleteChangeEventMessage()
		{
		}

		public QuestCompleteChangeEventMessage(int questId, bool boughtReward)
		{
			this.changeEventMessage = new ChangeEventMessage();
			this.questId = questId;
			this.boughtReward = boughtReward;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
