using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// One cell of the user's board: the item on it, where it stands in grid slots and how it is
	/// turned, and the craft it runs.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CellMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public ulong cellId;
		[ProtoMember(2)]
		public int itemId;
		[ProtoMember(3)]
		public int x;
		[ProtoMember(4)]
		public int y;
		/// <summary>
		/// Quarter turns.
		/// </summary>
		[ProtoMember(5)]
		public int rotation;
		[ProtoMember(6)]
		public int craftId;
		[ProtoMember(7)]
		public int secondaryItemId;
		[ProtoMember(8)]
		public long startTime;
		[ProtoMember(9)]
		public bool isFertilized;

		/// <summary>
		/// Whether the running craft was finished at once with gems or social points.
		/// </summary>
		public bool IsFertilized
		{
			get { return isFertilized; }
			set { isFertilized = value; }
		}

		/// <summary>
		/// Whether the cell stands on the board, where it can work.
		/// </summary>
		public bool IsReady()
		{
			return cellId != 0;
		}
	}
}
