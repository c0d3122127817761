/*
 * Records the collection of a cell's finished craft as a protobuf change event: the cell's own
 * change event message goes under field 1, and the craft's id under field 2.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;
using Belsavel.Game.ChangeEvents;

namespace Belsavel.Crafting.ChangeEvents
{
    /// <summary>
    /// A cell's finished craft collected: its product went to storage.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class HarvestCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        /// <summary>
        /// Both accessors below read through this field, so either the second constructor or
        /// deserialization must set it.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int craftId;

        public HarvestCraftChangeEventMessage()
        {
        }

        public HarvestCraftChangeEventMessage(ulong cellId, int craftId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.craftId = craftId;
        }

        public CellChangeEventMessage CellChangeEventMessage
        {
            get { return this.cellChangeEventMessage; }
        }

        /// <summary>
        /// The base change event is the one nested inside the cell's message; this class keeps no
        /// copy of its own.
        /// </summary>
        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.cellChangeEventMessage.ChangeEventMessage; }
        }
    }
}
