using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;
using Belsavel.UI;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// A quest of the content: its tasks, the quest before it in its chain, the level it needs, when
	/// it expires (0: never, else server time in seconds), its reward and the gems that buy the
	/// reward once it has expired.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class QuestMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int id;
		[ProtoMember(2)]
		public string title;
		[ProtoMember(3)]
		public string icon;
		[ProtoMember(4)]
		public IntroViewMessage introView;
		[ProtoMember(5)]
		public List<QuestTaskMessage> tasks = new List<QuestTaskMessage>();
		[ProtoMember(6)]
		public int parentQuestId;
		[ProtoMember(7)]
		public int minLevel;
		[ProtoMember(8)]
		public long endTime;
		[ProtoMember(9)]
		public bool hasExpiredView;
		[ProtoMember(10)]
		public int expirationRewardFavorCost;
		[ProtoMember(11)]
		public int rewardItemId;
		[ProtoMember(12)]
		public int rewardItemQuantity;
		[ProtoMember(13)]
		public int rewardUnlockCraftId;
		[ProtoMember(14)]
		public bool isHidden;
		[ProtoMember(15)]
		public bool isFeatured;
		/// <summary>
		/// The quest action that the quest's "go" button performs, if any.
		/// </summary>
		[ProtoMember(16)]
		public string action;
	}
}
