/*
 * Change event that accepts a set of gifts by their ids. It carries its own ChangeEventMessage
 * rather than a cell's, so it is not tied to any board cell.
 */
using System.Collections.Generic;
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// Gifts from friends accepted, each sent back to its sender.
    /// </summary>
    [ProtoContract]
    public class AcceptGiftsChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// Created together with the object, so the ChangeEventMessage getter never returns null
        /// after construction.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public ChangeEventMessage changeEventMessage = new ChangeEventMessage();

        [ProtoMember(2)]
        public List<string> giftIds = new List<string>();

        public AcceptGiftsChangeEventMessage()
        {
        }

        /// <summary>
        /// Copies the given ids into the list the object already owns. Passing null makes AddRange
        /// throw.
        /// </summary>
        public AcceptGiftsChangeEventMessage(IEnumerable<string> giftIds) : this()
        {
            this.giftIds.AddRange(giftIds);
        }

        /// <summary>
        /// Gives the shared change-event data to IChangeEvent code.
        /// </summary>
        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.changeEventMessage; }
        }
    }
}
