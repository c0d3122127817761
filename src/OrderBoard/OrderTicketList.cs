using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	[Serializable]
	[ProtoContract]
	public class OrderTicketListMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<SingleOrderTicketMessage> tickets = new List<SingleOrderTicketMessage>();
		[ProtoMember(2)]
		public int minTickets;
	}

	/// <summary>
	/// The orders that wait to go on the board, first in first out, from the game context; below
	/// MinTickets the board asks the server for more.
	/// </summary>
	public class OrderTicketList : GameContextModel<OrderTicketListMessage, OrderTicketList>
	{
		public OrderTicketList()
		{
			propertyName = "OrderBoardTicketList";
		}

		public int MinTickets
		{
			get { return Data == null ? 0 : Data.minTickets; }
		}

		public List<SingleOrderTicketMessage> GetTickets()
		{
			return Data == null ? new List<SingleOrderTicketMessage>() : Data.tickets;
		}

		public bool HasTickets()
		{
			return GetTickets().Count > 0;
		}

		/// <summary>
		/// The first ticket's id, or null when there is none.
		/// </summary>
		public string PeekTopTicket()
		{
			return HasTickets() ? GetTickets()[0].id : null;
		}

		public void PopTopTicket()
		{
			if (HasTickets())
			{
				GetTickets().RemoveAt(0);
			}
		}
	}
}
