/*
 * A protobuf item entry inside a value pack: an item id and a quantity, with the item's name and
 * thumbnail looked up from the item list on demand.
 */
namespace Belsavel.Game
{
    using Belsavel.CurrencyShop;
    using Belsavel.Core.GameContext;
    using Belsavel.Core.Protobuf;
    using ProtoBuf;
    using UI;
    using UnityEngine;

    [ProtoContract]
    public class ValuePackItemMessage : ProtobufMessage, IValuePackItem
    {
        [ProtoMember(1)]
        private int itemId;
        [ProtoMember(2)]
        private int quantity;
        /// <summary>
        /// Not a proto member, so it is never serialized.
        /// </summary>
        private AppItemMessage _cachedItem;

        public string Name
        {
            get
            {
                return (this.Item != null ? this.Item.BaseItem.name : null);
            }
        }

        public int Amount
        {
            get
            {
                return this.quantity;
            }
        }

        public string Image
        {
            get
            {
                return (this.Item != null ? this.Item.CellBoardItem.thumbnail : null);
            }
        }

        /// <summary>
        /// Reloads when nothing is cached or the cached item's id no longer matches itemId.
        /// </summary>
        public AppItemMessage Item
        {
            get
            {
                if ((this._cachedItem == null) || (this._cachedItem.ItemId != this.itemId))
                {
                    this._cachedItem = Singleton<AppItemList>.Instance.LoadById(this.itemId);
                }
                return this._cachedItem;
            }
        }
    }
}
