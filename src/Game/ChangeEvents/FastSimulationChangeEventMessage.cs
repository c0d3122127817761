/*
 * Protobuf message that records one fast-simulation run: cash earned, people served, time elapsed
 * and whether the run came from login. It is queued through ChangeEventController as a change
 * event.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Game.ChangeEvents
{
    [ProtoContract]
    public class FastSimulationChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// The ProtoMember numbers identify the fields on the wire, so renumbering them would break
        /// reading messages written with the old numbers.
        /// </summary>
        [ProtoMember(1, IsRequired = true)] public ChangeEventMessage changeEventMessage;
        [ProtoMember(2, IsRequired = false)] public int cashEarned;
        [ProtoMember(3, IsRequired = false)] public int peopleServed;
        [ProtoMember(4, IsRequired = false)] public int timeElapsed;
        [ProtoMember(5, IsRequired = false)] public bool fromLogin;

        /// <summary>
        /// Leaves changeEventMessage null until it is filled in; only the other constructor creates
        /// one.
        /// </summary>
        public FastSimulationChangeEventMessage() {}
        public FastSimulationChangeEventMessage(int cashEarned, int peopleServed, int timeElapsed, bool fromLogin) : this()
        {
            this.changeEventMessage = new ChangeEventMessage();
            this.cashEarned = cashEarned;
            this.peopleServed = peopleServed;
            this.timeElapsed = timeElapsed;
            this.fromLogin = fromLogin;
        }
        
        #region IChangeEvent implementation
        public ChangeEventMessage ChangeEventMessage
        {
            get
            {
                return this.changeEventMessage;
            }
        }
        #endregion
    }
}
