using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game
{
	/// <summary>
	/// The grocer part of an item. A grocer building has its type, how many of each ingredient its
	/// shelf holds, how long an emptied shelf takes to restock, and the building it is upgraded to;
	/// an ingredient names the type of grocer that sells it.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class GrocerItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int grocerType;
		[ProtoMember(2)]
		public int maxStock;
		[ProtoMember(3)]
		public int restockSeconds;
		[ProtoMember(4)]
		public int upgradeItemId;

		public int GrocerType { get { return grocerType; } }
	}
}
