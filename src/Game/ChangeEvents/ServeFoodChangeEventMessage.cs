/*
 * Change event for food served from a counter cell. It carries the income, the quantity and the
 * item id, keyed to the cell by its CellChangeEventMessage for the CellChangeEvent wrapper.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// A counter served food to a customer, for the income.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class ServeFoodChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// The total income as given by the caller; this type does not derive it from quantity or
        /// item.
        /// </summary>
        [ProtoMember(2)]
        public int income;

        [ProtoMember(3)]
        public int quantity;

        [ProtoMember(4)]
        public int itemId;

        /// <summary>
        /// Leaves the cell message null until deserialization or the full constructor sets it.
        /// </summary>
        public ServeFoodChangeEventMessage()
        {
        }

        /// <summary>
        /// Unlike most sibling events, the cell id comes last here, after income, quantity and item
        /// id. Passing arguments in another event's order will compile but swap the meanings.
        /// </summary>
        public ServeFoodChangeEventMessage(int income, int quantity, int itemId, ulong cellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.income = income;
            this.quantity = quantity;
            this.itemId = itemId;
        }

        public CellChangeEventMessage CellChangeEventMessage
        {
            get { return this.cellChangeEventMessage; }
        }

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }
    }
}
