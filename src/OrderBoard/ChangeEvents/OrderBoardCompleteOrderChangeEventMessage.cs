using System;
using System.Collections.Generic;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
	/// <summary>
	/// A delivered order, the ticket that replaced it, and the loot drops drawn (drop id to count)
	/// with the hash they were drawn from.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class OrderBoardCompleteOrderChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int slotId;
		[ProtoMember(3)]
		public string ticketId;
		[ProtoMember(4)]
		public Dictionary<int, int> lootDropCounter;
		[ProtoMember(5)]
		public string hashString;

		/// <summary>
		/// The header, with its time, is made at once: the loot drawn before Initialize reads it.
		/// </summary>
		public OrderBoardCompleteOrderChangeEventMessage()
		{
			this.changeEventMessage = new ChangeEventMessage();
		}

		public void Initialize(int slotId, string ticketId, Dictionary<int, int> lootDropCounter, string hashString)
		{
			this.slotId = slotId;
			this.ticketId = ticketId;
			this.lootDropCounter = lootDropCounter;
			this.hashString = hashString;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
