using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	/// <summary>
	/// The part that every entity of the game's content shares.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class EntityMessage : ProtobufMessage
	{
	}
}
