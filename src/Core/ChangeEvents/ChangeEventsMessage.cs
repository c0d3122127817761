using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.API;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// Change events on their way to the server, in the order the user made them.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ChangeEventsMessage : ProtobufMessage, IAPIRequest
	{
		[ProtoMember(1)]
		public RequestMessage RequestMessage { get; set; }
		[ProtoMember(2)]
		public List<SerializedMessage> changeEvents = new List<SerializedMessage>();
	}
}
