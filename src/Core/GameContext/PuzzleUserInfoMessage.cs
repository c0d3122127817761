using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Core.GameContext
{
	/// <summary>
	/// The user info of a puzzle game; this game has none of its own.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class PuzzleUserInfoMessage : ProtobufMessage
	{
	}
}
