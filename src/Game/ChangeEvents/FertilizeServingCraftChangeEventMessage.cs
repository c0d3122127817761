/*
 * Records fertilizing a serving craft on one cell as a protobuf message that carries the cell
 * change data and a cost.
 */
using UnityEngine;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using ProtoBuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class FertilizeServingCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        [ProtoMember(2)]
        public int cost;

        public FertilizeServingCraftChangeEventMessage()
        {
        }

        /// <summary>
        /// Cost comes before cellId here, unlike FertilizeCookingCraftChangeEventMessage.
        /// </summary>
        public FertilizeServingCraftChangeEventMessage(int cost, ulong cellId) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.cost = cost;
        }

        public CellChangeEventMessage CellChangeEventMessage
        {
            get { return this.cellChangeEventMessage; }
        }

        /// <summary>
        /// Reads through cellChangeEventMessage, so it throws on an instance built with the empty
        /// constructor and never deserialized.
        /// </summary>
        public ChangeEventMessage ChangeEventMessage 
        { 
            get { return this.cellChangeEventMessage.ChangeEventMessage; } 
        }
    }
}
