/*
 * Change event for buying an ingredient at a grocer cell, holding the item id and its cost. The
 * cell id travels in the CellChangeEventMessage, which CellChangeEvent uses when it wraps the
 * event.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// One ingredient bought at the grocer, for its price.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class PurchaseGrocerItemChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int itemId;

        /// <summary>
        /// The price, carried as given. Nothing here checks it against the item or against the
        /// player's funds.
        /// </summary>
        [ProtoMember(3)]
        public int cost;

        /// <summary>
        /// Leaves the cell message null until it is filled in; both getters depend on it.
        /// </summary>
        public PurchaseGrocerItemChangeEventMessage()
        {
        }

        /// <summary>
        /// Cell id first, then item id and cost; this differs from the serve-food and start-cooking
        /// events, which take the cell id last.
        /// </summary>
        public PurchaseGrocerItemChangeEventMessage(ulong cellId, int itemId, int cost) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.itemId = itemId;
            this.cost = cost;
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
