using System;
using System.Collections.Generic;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
	/// <summary>
	/// An order delivered for gems before it was full, at that cost; otherwise as a delivered order.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class OrderBoardCompletePartialOrderChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int slotId;
		[ProtoMember(3)]
		public string ticketId;
		[ProtoMember(4)]
		public int favorCost;
		[ProtoMember(5)]
		public Dictionary<int, int> lootDropCounter;
		[ProtoMember(6)]
		public string hashString;

		/// <summary>
		/// The header, with its time, is made at once: the loot drawn before Initialize reads it.
		/// </summary>
		public OrderBoardCompletePartialOrderChangeEventMessage()
		{
			this.changeEventMessage = new ChangeEventMessage();
		}

		public void Initialize(int slotId, string ticketId, int favorCost, Dictionary<int, int> lootDropCounter, string hashString)
		{
			this.slotId = slotId;
			this.ticketId = ticketId;
			this.favorCost = favorCost;
			this.lootDropCounter = lootDropCounter;
			this.hashString = hashString;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
