/*
 * Protobuf dictionary keyed by node type name, with a list of weighted entries as each value.
 */
using System;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.DecorationNodes {
	[Serializable, ProtoContractTemplate]
	public class DecorationNodeTypeListMessage : ProtobufDictionary <string, DecorationNodeTypeMessage> {}
}
