using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	/// <summary>
	/// An item that an order asks for: how many, and how many it has been given so far.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class OrderRequiredItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int itemId;
		[ProtoMember(2)]
		public int requiredCount;
		[ProtoMember(3)]
		public int fulfilledCount;
	}
}
