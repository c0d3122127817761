/*
 * Records fertilizing a cooking craft on one cell as a protobuf message, pairing the cell change
 * data with the favor cost paid.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class FertilizeCookingCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// Not marked required, so protobuf-net may leave out a zero cost when writing, and it
        /// reads back as zero.
        /// </summary>
        [ProtoMember(2)]
        public int favorCost;

        public FertilizeCookingCraftChangeEventMessage()
        {
        }

        /// <summary>
        /// Takes the cell id first and the cost second, the reverse of the serving and social
        /// fertilize messages.
        /// </summary>
        public FertilizeCookingCraftChangeEventMessage(ulong cellId, int favorCost) : this()
        {
            this.favorCost = favorCost;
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
