using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	/// <summary>
	/// The server's answer: an error, or its time and the game context keys that changed.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ResponseMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string errorMessage;
		[ProtoMember(2)]
		public long serverTime;
		[ProtoMember(3)]
		public List<SerializedMessage> gameContext = new List<SerializedMessage>();

		public bool HasError
		{
			get { return !string.IsNullOrEmpty(errorMessage); }
		}
	}
}
