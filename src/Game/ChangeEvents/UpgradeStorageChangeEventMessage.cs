/*
 * Change event that upgrades a storage cell into another item for a cost. The cell id travels in
 * the CellChangeEventMessage that CellChangeEvent reads when wrapping it.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;
using Belsavel.CellBoard;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// The storage cell became the bigger storage, for the coins.
    /// </summary>
    [ProtoContract]
    [ChangeEventWrapper(typeof(CellChangeEvent))]
    public class UpgradeStorageChangeEventMessage : ProtobufMessage, IChangeEvent, ICellChangeEvent
    {
        [ProtoMember(1, IsRequired = true)]
        public CellChangeEventMessage cellChangeEventMessage;

        /// <summary>
        /// The item the storage cell becomes after the upgrade.
        /// </summary>
        [ProtoMember(2)]
        public int upgradeItemId;

        /// <summary>
        /// Passed through as given; this type does not check it against any balance.
        /// </summary>
        [ProtoMember(3)]
        public int cost;

        /// <summary>
        /// Leaves the cell message null until it is filled in. The ChangeEventMessage getter throws
        /// before then.
        /// </summary>
        public UpgradeStorageChangeEventMessage()
        {
        }

        /// <summary>
        /// Cell id, upgrade item, cost: the same order as the grocer upgrade event.
        /// </summary>
        public UpgradeStorageChangeEventMessage(ulong cellId, int upgradeItemId, int cost) : this()
        {
            this.cellChangeEventMessage = new CellChangeEventMessage(cellId);
            this.upgradeItemId = upgradeItemId;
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
