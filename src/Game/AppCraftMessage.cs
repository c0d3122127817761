using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// One craft of the game: a recipe that an appliance makes.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppCraftMessage : ProtobufMessage
	{
	}
}
