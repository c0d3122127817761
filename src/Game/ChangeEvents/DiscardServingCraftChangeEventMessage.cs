/*
 * Carries the cell id of a serving craft discard as a protobuf message, and exposes the wrapped
 * cell change data through the two change event interfaces.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class DiscardServingCraftChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// Leaves cellChangeEventMessage null until the serializer fills it, so ChangeEventMessage
        /// throws on an instance built here and never read from data.
        /// </summary>
        public DiscardServingCraftChangeEventMessage()
        {
        }

        public DiscardServingCraftChangeEventMessage(ulong cellId) : this()
        {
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
