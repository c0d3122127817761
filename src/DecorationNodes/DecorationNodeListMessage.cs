/*
 * Serializable protobuf dictionary that maps integer keys to untyped object values.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.DecorationNodes
{
	[Serializable, ProtoContractTemplate(true)]
	public class DecorationNodeListMessage : ProtobufDictionary <int, object> {}
}
