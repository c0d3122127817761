/*
 * Change event for moving a cell: the cell id, plus the new x, y and rotation carried as plain
 * ints. CellChangeEvent wraps it through its CellChangeEventMessage, as the attribute names.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// A cell of the board moved or turned.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class MoveCellChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int x;

        [ProtoMember(3)]
        public int y;

        /// <summary>
        /// Stored exactly as the caller gives it; this type does no range check or normalising.
        /// </summary>
        [ProtoMember(4)]
        public int rotation;

        /// <summary>
        /// Leaves the cell message null until the deserializer or the full constructor sets it.
        /// Until then, the ChangeEventMessage getter throws on the null.
        /// </summary>
        public MoveCellChangeEventMessage()
        {
        }

        /// <summary>
        /// The cell id comes first here. Some sibling events take it last, so check the argument
        /// order when building one.
        /// </summary>
        public MoveCellChangeEventMessage(ulong cellId, int x, int y, int rotation) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.x = x;
            this.y = y;
            this.rotation = rotation;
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
