/*
 * Receives spawned entities and decides for each one whether it should reset.
 */
namespace Belsavel.CellBoard.NPCs
{
    public interface ISpawnHandler <T> where T : ISpawnable
    {
        void OnSpawned(T entity);

        bool ShouldReset(T entity);
    }
}
