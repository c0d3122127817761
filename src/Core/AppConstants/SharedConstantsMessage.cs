using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.AppConstants
{
	/// <summary>
	/// Constants that the games of the studio share.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SharedConstantsMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public string backgroundPrefab;
		[ProtoMember(2)]
		public string helpUrl;
	}
}
