using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	/// <summary>
	/// What every request to the server carries: who sends it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class RequestMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string userId;
	}
}
