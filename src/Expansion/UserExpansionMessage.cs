using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Expansion
{
	/// <summary>
	/// A piece of land the user has added to their board.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class UserExpansionMessage : ProtobufMessage
	{
	}
}
