using System;
using ProtoBuf;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// Asks the server for the user's whole game context.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class LoginMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1)]
		public RequestMessage RequestMessage { get; set; }
	}
}
