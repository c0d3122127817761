/*
 * Says whether a cell can upgrade and which item id it upgrades to.
 */
using Belsavel.CellBoard;

namespace Belsavel.Items
{
    public interface ICellBoardItemUpgradeDataSource
    {
        bool CanUpgrade(Cell cell);

        int UpgradedItemId(Cell cell);
    }
}
