/*
 * Change event that starts a craft cooking in a cell, holding the craft id and the cell's message.
 * CellChangeEvent wraps it and copies its CellChangeEventMessage.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// The cell starts cooking the craft.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class StartCookingCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// The craft to cook, as a craft id rather than an item id.
        /// </summary>
        [ProtoMember(2)]
        public int craftId;

        /// <summary>
        /// Leaves the cell message null until it is filled in; reading ChangeEventMessage before
        /// that throws.
        /// </summary>
        public StartCookingCraftChangeEventMessage()
        {
        }

        /// <summary>
        /// The craft id comes before the cell id, the reverse of most sibling events.
        /// </summary>
        public StartCookingCraftChangeEventMessage(int craftId, ulong cellId) : this()
        {
            this.craftId = craftId;
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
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
