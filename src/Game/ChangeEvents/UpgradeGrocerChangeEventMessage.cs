/*
 * Change event that upgrades a grocer cell into another item, with its favor cost. It is keyed to
 * the cell through its CellChangeEventMessage, which CellChangeEvent copies when wrapping it.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// The grocer became its upgrade, for its parts; the gems paid for the parts that were short.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class UpgradeGrocerChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// The item the grocer becomes; it is separate from the cell id and from the item the cell
        /// holds now.
        /// </summary>
        [ProtoMember(2)]
        public int upgradeItemId;

        /// <summary>
        /// The cost as sent; this type does no arithmetic on it and no check of it.
        /// </summary>
        [ProtoMember(3)]
        public int favorCost;

        /// <summary>
        /// Leaves the cell message null until deserialization or the full constructor sets it. Both
        /// getters depend on it.
        /// </summary>
        public UpgradeGrocerChangeEventMessage()
        {
        }

        /// <summary>
        /// Cell id, then the upgrade item, then the cost.
        /// </summary>
        public UpgradeGrocerChangeEventMessage(ulong cellId, int upgradeItemId, int favorCost) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.upgradeItemId = upgradeItemId;
            this.favorCost = favorCost;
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
