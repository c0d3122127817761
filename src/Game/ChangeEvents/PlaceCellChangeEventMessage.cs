/*
 * Change event for placing a new cell on the board. It holds the item id, the position and
 * rotation, and whether the item comes from storage. CellChangeEvent wraps it, keyed by the cell
 * id held in CellChangeEventMessage.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// A new cell put on the board: bought for its price, or taken from storage.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class PlaceCellChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// The item being placed; the cell id in the cell message is a separate value.
        /// </summary>
        [ProtoMember(2)]
        public int itemId;

        [ProtoMember(3)]
        public int x;

        [ProtoMember(4)]
        public int y;

        [ProtoMember(5)]
        public int rotation;

        /// <summary>
        /// Marks the placement as taken from storage, per the type's summary, instead of bought;
        /// when false it is a purchase. Nothing here adds a price.
        /// </summary>
        [ProtoMember(6)]
        public bool fromStorage;

        /// <summary>
        /// Leaves the cell message null until deserialization or the full constructor fills it in.
        /// </summary>
        public PlaceCellChangeEventMessage()
        {
        }

        /// <summary>
        /// Takes six values in this order: cell id, item id, x, y, rotation, from-storage. Two ints
        /// swapped by mistake would still compile.
        /// </summary>
        public PlaceCellChangeEventMessage(ulong cellId, int itemId, int x, int y, int rotation, bool fromStorage) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.itemId = itemId;
            this.x = x;
            this.y = y;
            this.rotation = rotation;
            this.fromStorage = fromStorage;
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
