using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	/// <summary>
	/// An item that stands on the board: its art, the cell prefab whose behaviours make it act, its
	/// category and size in grid slots, what it costs and what it earns, and the population it
	/// brings.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class CellBoardItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int itemId;
		[ProtoMember(2)]
		public string thumbnail;
		[ProtoMember(3)]
		public string prefab;
		[ProtoMember(4)]
		public string cellPrefab;
		[ProtoMember(5)]
		public int category;
		[ProtoMember(6)]
		public int sizeX = 1;
		[ProtoMember(7)]
		public int sizeY = 1;
		[ProtoMember(8)]
		public int cost;
		[ProtoMember(9)]
		public int favorCost;
		[ProtoMember(10)]
		public int income;
		[ProtoMember(11)]
		public int population;

		public int GetIncome()
		{
			return CellBoardItemHooks.incomeHooks.GetValue(this, income);
		}
	}
}
