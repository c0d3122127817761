/*
 * A model initialized with the GameContextController passed to InitGameContextModel.
 */
using Belsavel.Core.GameContext;


namespace Belsavel.Core
{
    public interface IGameContextModel
    {
        void InitGameContextModel(GameContextController gcController);
    }
}
