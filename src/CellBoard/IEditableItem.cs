using UnityEngine;
using Belsavel.CellBoard;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Each Can... query pairs with an action. StoreEditableItem, AddItem and CommitPosition report
    /// success as a bool, while RotateEditableItem and SellEditableItem return nothing.
    /// </summary>
    public interface IEditableItem
    {
        Transform ObjectTransform { get; }

        int ItemId { get; }

        bool CanStoreEditableItem();

        bool StoreEditableItem();

        bool CanRotateEditableItem();

        void RotateEditableItem();

        bool CanSellEditableItem();

        void SellEditableItem();

        bool IsItemPlacementValid();

        bool IsPlacedInWorld();

        bool AddItem();

        void RemoveItem();

        bool IsItemRemoved();

        
        /// <summary>
        /// NOTE: This is only called for moving an item on the board. Not equipoing one. Wall Decos and Ground tiles should be coded
        /// to handle this differently.
        /// 
        /// This will also commit an inline move extension.
        /// </summary>
        bool CommitPosition();

        void ResetPosition();

        Belsavel.Core.MeshMerge.MeshMergeController MeshMergeController { get; }
    }
}
