/*
 * Records that gems ended an order board slot's cooldown, storing the slot id and the favor cost
 * beside the change event header in a protobuf message.
 */
using System;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;

namespace Belsavel.OrderBoard.ChangeEvents
{
	/// <summary>
	/// A slot whose cooldown was ended for gems, at that cost.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class SpeedUpOrderBoardCooldownChangeEventMessage : ProtobufMessage, IChangeEvent
	{
		[ProtoMember(1, IsRequired = true)]
		public ChangeEventMessage changeEventMessage;
		[ProtoMember(2)]
		public int slotId;
		[ProtoMember(3)]
		public int favorCost;

		/// <summary>
		/// Builds an empty event with no header, for protobuf to fill in when it reads one.
		/// </summary>
		public SpeedUpOrderBoardCooldownChangeEventMessage()
		{
		}

		public SpeedUpOrderBoardCooldownChangeEventMessage(int slotId, int favorCost)
		{
			// The header is made before the fields are set, since field 1 is required.
			this.changeEventMessage = new ChangeEventMessage();
			this.slotId = slotId;
			this.favorCost = favorCost;
		}

		public ChangeEventMessage ChangeEventMessage
		{
			get { return changeEventMessage; }
		}
	}
}
