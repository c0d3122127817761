using System;
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.CellBoard;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// A cell of the user's board as this game keeps it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class AppCellInfoMessage : ProtobufMessage, ICellMessage
	{
		[ProtoMember(1)]
		public CellMessage baseCell;
		/// <summary>
		/// A counter's servings, in the order they are served.
		/// </summary>
		[ProtoMember(2)]
		public List<SpicedOrderMessage> spiceQueue;
		/// <summary>
		/// How far a building has come: 0 until its parts are in, 1 waiting for the tap that opens
		/// it, 2 built.
		/// </summary>
		[ProtoMember(3)]
		public int constructionState;

		public CellMessage BaseCell
		{
			get { return baseCell; }
		}
	}
}
