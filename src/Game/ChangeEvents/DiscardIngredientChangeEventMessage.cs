/*
 * Defines two protobuf-serialized change events: discarding a quantity of an ingredient, and
 * tapping an item on a constructed cell. Each one exposes a ChangeEventMessage for the
 * IChangeEvent contract. The discard event stores that message directly as required field 1. The
 * tap event stores a cell-scoped message as field 1 and forwards that message's inner
 * ChangeEventMessage.
 */
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoBuf.ProtoContract]
    public class DiscardIngredientChangeEventMessage : ProtobufMessage, Core.ChangeEvents.IChangeEvent, Core.ISerializableByteArray
    {
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Core.ChangeEvents.ChangeEventMessage ChangeEventMessage { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public int ingredientId;
        [ProtoBuf.ProtoMember(3)]
        public int quantity;

        /// <summary>
        /// Leaves ChangeEventMessage null until it is set or filled in by deserialization.
        /// </summary>
        public DiscardIngredientChangeEventMessage() {}
        public DiscardIngredientChangeEventMessage(int ingredientId, int quantity) : this()
        {
            this.ChangeEventMessage = new Core.ChangeEvents.ChangeEventMessage();
            this.ingredientId = ingredientId;
            this.quantity = quantity;
        }
    }

    [ProtoBuf.ProtoContract]
    public class TapOnConstructedCellChangeEventMessage : ProtobufMessage, Core.ChangeEvents.IChangeEvent, Core.ISerializableByteArray
    {
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public Core.ChangeEvents.CellChangeEventMessage cellChangeEventMessage;

        [ProtoBuf.ProtoMember(2)]
        public int itemId;

        public TapOnConstructedCellChangeEventMessage() {}
        public TapOnConstructedCellChangeEventMessage(ulong cellId, int itemId) : this()
        {
            this.cellChangeEventMessage = new Core.ChangeEvents.CellChangeEventMessage(cellId);
            this.itemId = itemId;
        }

        /// <summary>
        /// Read-only and not a proto member, so it is not serialized on its own; it throws if
        /// cellChangeEventMessage is null, as it is right after the parameterless constructor.
        /// </summary>
        public Core.ChangeEvents.ChangeEventMessage ChangeEventMessage
        {
            get { return cellChangeEventMessage.ChangeEventMessage; }
        }
    }
}
