using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// Servings on a counter with the spice put on them; spice 0 is the food's favourite flavour.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SpicedOrderMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int spiceId;
		[ProtoMember(2)]
		public int quantity;

		public SpicedOrderMessage()
		{
		}

		public SpicedOrderMessage(int spiceId, int quantity)
		{
			this.spiceId = spiceId;
			this.quantity = quantity;
		}
	}
}
