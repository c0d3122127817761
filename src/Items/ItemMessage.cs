using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Items
{
	/// <summary>
	/// What every item of the content has: its id, its name, and how many one makes.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class ItemMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public int itemId;
		[ProtoMember(2)]
		public string name;
		[ProtoMember(3)]
		public int quantity;

		public int GetQuantity()
		{
			return ItemHooks.quantityHooks.GetValue(this, quantity);
		}
	}
}
