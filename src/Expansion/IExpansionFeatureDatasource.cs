/*
 * Expansion data: the number of user expansions, lookup of one by expansion id, and adding a
 * UserExpansionMessage.
 */
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Quests;

namespace Belsavel.Expansion
{
    public interface IExpansionFeatureDatasource
    {
        int NumUserExpansions();

        UserExpansionMessage UserExpansion(int expansionId);

        void AddUserExpansion(UserExpansionMessage expansion);
    }
}
