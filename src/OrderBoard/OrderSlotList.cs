using System;
using Belsavel.Core;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard
{
	[Serializable]
	[ProtoContract]
	public class OrderSlotListMessage : ProtobufMessage
	{
		[ProtoMember(1)]
		public SingleOrderSlotMessage[] slots = new SingleOrderSlotMessage[0];
	}

	/// <summary>
	/// The user's order board slots, from the game context.
	/// </summary>
	public class OrderSlotList : GameContextModel<OrderSlotListMessage, OrderSlotList>
	{
		public OrderSlotList()
		{
			propertyName = "OrderBoardSlotList";
		}

		/// <summary>
		/// Null until the game context has brought the slots.
		/// </summary>
		public SingleOrderSlotMessage[] Slots
		{
			get { return Data == null ? null : Data.slots; }
		}

		public void AddSlot(SingleOrderSlotMessage slot)
		{
			Array.Resize(ref Data.slots, Data.slots.Length + 1);
			Data.slots[Data.slots.Length - 1] = slot;
		}
	}
}
