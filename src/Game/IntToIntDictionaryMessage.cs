/*
 * A serializable protobuf dictionary mapping integer keys to integer values.
 */
using System;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	[Serializable]
	[ProtoContractTemplate]
	public class IntToIntDictionaryMessage : ProtobufDictionary<int, int>
	{
	}
}
