using System;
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

		public CellMessage BaseCell
		{
			get { return baseCell; }
		}
	}
}
