using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// A piece of land that the board grows by.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ExpansionMessage : ProtobufMessage
	{
	}
}
