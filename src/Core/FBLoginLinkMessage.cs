using System;
using ProtoBuf;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core
{
	/// <summary>
	/// Asks the server to link the user to their Facebook account.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class FBLoginLinkMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public string fbuid;
	}
}
