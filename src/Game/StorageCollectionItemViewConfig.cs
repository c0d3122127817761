/*
 * Holds plain settings for one storage collection cell: the item, its thumbnail and amount, flags,
 * and the owning collection controller.
 */
using Belsavel.Core;
using Belsavel.Items;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Belsavel.Game {
    public class StorageCollectionItemViewConfig {
        public bool showDeleteButton;
        public int itemId;
        public string thumbnail;
        public int amount;
        public bool isLimitedTimeItem;
        public bool isSeasonalItem;
        public StorageCollectionViewController controller;
    }
}
