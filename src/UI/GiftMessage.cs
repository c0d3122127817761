using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.UI
{
	/// <summary>
	/// A gift a friend sent the user: some of an item, such as social points.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class GiftMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string giftId;
		[ProtoMember(2)]
		public string senderFbuid;
		[ProtoMember(3)]
		public string senderFBName;
		[ProtoMember(4)]
		public int senderLevel;
		[ProtoMember(5)]
		public int itemId;
		[ProtoMember(6)]
		public int itemQuantity;
	}

	[Serializable]
	[ProtoContract]
	public class GiftListMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<GiftMessage> gifts = new List<GiftMessage>();
		[ProtoMember(2)]
		public List<GiftMessage> requests = new List<GiftMessage>();
	}
}
