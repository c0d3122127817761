/*
 * A spawnable entity with visibility bounds, reset and despawn checks, and despawn and destroy
 * actions.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    public interface ISpawnable
    {
        Bounds VisibilityBounds { get; }

        bool ShouldReset();

        bool CanDespawn();

        void Despawn();

        void Destroy();
    }
}
