/*
 * Protobuf message that gives one node id a weight, which is used when a node is picked at random
 * by weight.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.DecorationNodes
{
	[Serializable]
	[ProtoContract]
	public class DecorationNodeTypeEntryMessage : ProtobufMessage
	{
		[ProtoMember(1)] public int nodeId;
		[ProtoMember(2)] public uint weight;
	}
	
}
