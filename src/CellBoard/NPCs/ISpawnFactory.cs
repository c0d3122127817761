/*
 * Spawns at a world position with an ISpawnHandler of the same type, and despawns entities.
 */
using UnityEngine;

namespace Belsavel.CellBoard.NPCs
{
    public interface ISpawnFactory < T > where T : ISpawnable
    {
        void Spawn(Vector3 position, ISpawnHandler<T> handler);

        void Despawn(T entity);
    }
}
