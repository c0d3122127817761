/*
 * Records a discarded order and the ticket that took its slot, as a protobuf change event made of
 * a header, a slot id and a ticket id.
 */
using System;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
	/// <summary>
	/// A discarded order, and the ticket that replaced it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class OrderBoardDiscardTicketChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int slotId;
		[ProtoMember(3)]
		public string ticketId;

		/// <summary>
		/// Builds an empty event with a null header, which protobuf reading fills in afterwards.
		/// </summary>
		public OrderBoardDiscardTicketChangeEventMessage()
		{
		}

		public OrderBoardDiscardTicketChangeEventMessage(int slotId, string ticketId)
		{
			// A new event gets its own header here, because field 1 is marked required.
			this.changeEventMessage = new ChangeEventMessage();
			this.slotId = slotId;
			this.ticketId = ticketId;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
