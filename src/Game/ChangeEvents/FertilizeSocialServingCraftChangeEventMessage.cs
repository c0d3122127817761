/*
 * Records a social fertilize of a serving craft on one cell as a protobuf message with its cost.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class FertilizeSocialServingCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it holds its default. The cell
        /// change data is what both interface getters expose.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int cost;

        public FertilizeSocialServingCraftChangeEventMessage()
        {
        }

        /// <summary>
        /// Uses the same argument order as the other serving and social fertilize messages: cost
        /// first, then cell id.
        /// </summary>
        public FertilizeSocialServingCraftChangeEventMessage(int cost, ulong cellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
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
