/*
 * Change event for harvesting a cell's ingredient craft, holding the cell id and a string payload.
 * Its wrapper attribute names CellChangeEvent, whose SetChangeEvent copies this event's
 * CellChangeEventMessage and serializes the event.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// The cell's finished ingredient went into storage.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class HarvestIngredientCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        /// <summary>
        /// The cell message holds both the cell id and the ChangeEventMessage that the getter below
        /// reaches through it.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// Passed through unchanged; nothing shown here reads or parses it.
        /// </summary>
        [ProtoMember(2)]
        public string data;

        /// <summary>
        /// Leaves cellChangeEventMessage null. Both getters return it or dereference it, so set it
        /// before reading either one.
        /// </summary>
        public HarvestIngredientCraftChangeEventMessage()
        {
        }

        public HarvestIngredientCraftChangeEventMessage(ulong cellId, string data) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.data = data;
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
