using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// One ingredient on the user's grocer shelf: how many are left, and when the shelf is full again.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserGrocerItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int itemId;
		[ProtoMember(2)]
		public int stock;
		[ProtoMember(3)]
		public long restockTime;
	}

	[Serializable]
	[ProtoContract]
	public class UserGrocerMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public List<UserGrocerItemMessage> items = new List<UserGrocerItemMessage>();
	}
}
