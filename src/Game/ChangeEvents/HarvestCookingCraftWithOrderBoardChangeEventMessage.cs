/*
 * Records harvesting a cooking craft through an order board as a protobuf message, holding the
 * harvested cell, the product item id and the id of a counter cell.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class HarvestCookingCraftWithOrderBoardChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int productItemId;

        /// <summary>
        /// A second cell id kept beside the one inside cellChangeEventMessage, so this event names
        /// two cells.
        /// </summary>
        [ProtoMember(3)]
        public ulong counterCellId;

        public HarvestCookingCraftWithOrderBoardChangeEventMessage()
        {
        }

        /// <summary>
        /// Only cellId goes into the wrapped cell change data. The counter cell id is kept apart in
        /// field 3.
        /// </summary>
        public HarvestCookingCraftWithOrderBoardChangeEventMessage(ulong cellId, int productItemId, ulong counterCellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.productItemId = productItemId;
            this.counterCellId = counterCellId;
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
