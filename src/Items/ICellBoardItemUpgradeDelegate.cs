/*
 * Called before and after a cell's item upgrades.
 */
using Belsavel.CellBoard;

namespace Belsavel.Items
{
    public interface ICellBoardItemUpgradeDelegate
    {
        void CellItemWillUpgrade(Cell cell);
        void CellItemUpgraded(Cell cell);
    }
}
