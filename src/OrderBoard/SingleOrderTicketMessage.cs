using System;
using System.Collections.Generic;
using Belsavel.Core.Protobuf;
using Belsavel.Rewards;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	/// <summary>
	/// An order waiting to go on the board: what it asks for and what it gives.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SingleOrderTicketMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string id;
		[ProtoMember(2)]
		public string name;
		[ProtoMember(3)]
		public RewardDescriptor rewards;
		[ProtoMember(4)]
		public List<OrderRequiredItemMessage> itemRequirements = new List<OrderRequiredItemMessage>();
	}
}
