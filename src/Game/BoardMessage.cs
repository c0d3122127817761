using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The user's board: its size in grid slots, its cells, and what its wall and floor are made
	/// of: the tiles switched from the wall's and the floor's own item.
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
		[ProtoMember(4)]
		public int wallItemId;
		[ProtoMember(5)]
		public int groundItemId;
		[ProtoMember(6)]
		public List<BoardTileMessage> tiles = new List<BoardTileMessage>();
	}

	[Serializable]
	[ProtoContract]
	public class BoardTileMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int x;
		[ProtoMember(2)]
		public int y;
		[ProtoMember(3)]
		public bool isWall;
		[ProtoMember(4)]
		public int itemId;
	}
}
