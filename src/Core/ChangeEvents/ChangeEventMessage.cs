using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.ChangeEvents
{
	/// <summary>
	/// What every change event carries: the server time at which the user acted.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ChangeEventMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public long time = TimeUtils.Now;
	}
}
