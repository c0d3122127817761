using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Rewards;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	/// <summary>
	/// An order on the board, in its slot; it can be worked on once its ready time has come.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SingleOrderSlotMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int id;
		[ProtoMember(2)]
		public string name;
		[ProtoMember(3)]
		public long startTime;
		[ProtoMember(4)]
		public long readyTime;
		[ProtoMember(5)]
		public RewardDescriptor rewards;
		[ProtoMember(6)]
		public List<OrderRequiredItemMessage> ticketInfos = new List<OrderRequiredItemMessage>();
	}
}
