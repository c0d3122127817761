using UnityEngine;
using Belsavel.Core;
using System.Collections.Generic;

namespace Belsavel.CellBoard
{
    /// <summary>
    /// Slots are addressed by integer IntVector2 positions, while positions for placement come back
    /// as Unity Vector3 values. SetupWithBoundingRects lays out every slot and which ones are
    /// valid. ExpandWithBoundingRect grows the bounds and keeps the existing slot objects. Do not
    /// call it when a full rebuild is needed.
    /// </summary>
    public interface IGrid
    {
        /// <summary>
        /// Size of one slot as a float; grid coordinates themselves stay integer.
        /// </summary>
        float SlotSize { get; }

        /// <summary>
        /// Simple method that sets the grid game objects parent.
        /// </summary>
        /// <param name='parent'>The new parent</param>
        void SetParent(Transform parent);

        /// <summary>
        /// This sets up the logical bounds of the grid and what portions of it are locked or not.
        /// </summary>
        /// <param name='boundingRect'>
        /// Bounding rect. The total rect of all slots covered by the grid.
        /// </param>
        /// <param name='validRects'>
        /// Valid rects. rects within the grid that are valid for the player to use.
        /// </param>
        void SetupWithBoundingRects(IntRect boundingRect, List<IntRect> validRects);

        /// <summary>
        /// Expands the grid to encompas a new rect, without recreating the slots.
        /// </summary>
        /// <param name="rect">The new bounding rect.</param>
        void ExpandWithBoundingRect( IntRect rect );

        /// <summary>
        /// The object has been placed on the grid.
        /// </summary>
        /// <param name="gridObject">Grid object.</param>
        void ObjectPlacedOnGrid(IGridObject gridObject);
        
        /// <summary>
        /// The object has been removed from the grid
        /// </summary>
        /// <param name="gridObject">Grid object.</param>
        void ObjectRemovedFromGrid(IGridObject gridObject);

        /// <summary>
        /// Gets the object position in grid. This is the collective transform
        /// of the grid positions.
        /// </summary>
        /// <returns>The object position in this grid.</returns>
        /// <param name="gridObject">Grid object.</param>
        Vector3 GetObjectPositionInGrid(IGridObject gridObject);

        /// <summary>
        /// Gets a list of slots that the object uses.
        /// </summary>
        /// <returns>The slots occupied.</returns>
        /// <param name="gridObject">Grid object.</param>
        List<IGridSlot> GetSlotsOccupiedByObject(IGridObject gridObject);

        /// <summary>
        /// Gets the slot information at the position.
        /// 
        /// NOTE: This may return null.
        /// </summary>
        /// <returns>The slot at position.</returns>
        /// <param name="position">Grid pos.</param>
        IGridSlot GetSlotAtPosition(IntVector2 position);
    }
}
