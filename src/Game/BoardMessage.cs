using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The user's board: its size in grid slots and its cells.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class BoardMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int width;
		[ProtoMember(2)]
		public int height;
		[ProtoMember(3)]
		public List<AppCellInfoMessage> cells = new List<AppCellInfoMessage>();
	}
}
