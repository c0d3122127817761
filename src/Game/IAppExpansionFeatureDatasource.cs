/*
 * Extends expansion data with the IQuest tied to an expansion id.
 */
using Belsavel.Expansion;
using Belsavel.Quests;

namespace Belsavel.Game
{
    public interface IAppExpansionFeatureDatasource : IExpansionFeatureDatasource
    {
        IQuest QuestForExpansion(int expansionId);
    }
}
