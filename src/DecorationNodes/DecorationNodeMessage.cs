/*
 * Protobuf message that pairs a numeric node id (member 1) with a prefab name (member 2).
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.DecorationNodes
{
	[Serializable]
	[ProtoContract]
	public class DecorationNodeMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int nodeId;
		[ProtoMember(2)] public string prefabName;
	}
	
}
