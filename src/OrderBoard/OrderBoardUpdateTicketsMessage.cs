using System;
using Belsavel.Core;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	/// <summary>
	/// Asks the server for more order tickets; the answer brings the ticket list in the game
	/// context.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class OrderBoardUpdateTicketsMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public bool blocking;

		public OrderBoardUpdateTicketsMessage()
		{
		}

		public OrderBoardUpdateTicketsMessage(bool blocking)
		{
			this.blocking = blocking;
		}
	}
}
