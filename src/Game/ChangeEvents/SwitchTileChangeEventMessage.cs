/*
 * Change event that sets one wall or floor tile at x, y to another item. It has no cell, so unlike
 * the cell events it has no wrapper attribute and owns its own ChangeEventMessage.
 */
using ProtoBuf;
using Belsavel.Core.ChangeEvents;
using Belsavel.Core.Protobuf;

namespace Belsavel.Game.ChangeEvents
{
    /// <summary>
    /// A tile of the wall or the floor made of another item, for its price.
    /// </summary>
    [ProtoContract]
    public class SwitchTileChangeEventMessage : ProtobufMessage, IChangeEvent
    {
        /// <summary>
        /// Created with the object, so this getter never returns null after construction.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public ChangeEventMessage changeEventMessage = new ChangeEventMessage();

        [ProtoMember(2)]
        public int itemId;

        [ProtoMember(3)]
        public int x;

        [ProtoMember(4)]
        public int y;

        /// <summary>
        /// Picks the wall grid when true and the floor grid when false. The same coordinates can
        /// name one tile of each.
        /// </summary>
        [ProtoMember(5)]
        public bool isWall;

        public SwitchTileChangeEventMessage()
        {
        }

        /// <summary>
        /// Parameters follow the field order after the change-event data: item id, x, y, wall flag.
        /// </summary>
        public SwitchTileChangeEventMessage(int itemId, int x, int y, bool isWall) : this()
        {
            this.itemId = itemId;
            this.x = x;
            this.y = y;
            this.isWall = isWall;
        }

        public ChangeEventMessage ChangeEventMessage
        {
            get { return this.changeEventMessage; }
        }
    }
}
