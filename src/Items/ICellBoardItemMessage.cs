/*
 * An item message that is also currency purchasable, adding its CellBoardItemMessage and an
 * unlocked flag.
 */
using Belsavel.Currency;
using Belsavel.Quests;
using Belsavel.UI;

namespace Belsavel.Items
{
    public interface ICellBoardItemMessage : ICurrencyPurchasable, IItemMessage
    {
        CellBoardItemMessage CellBoardItem { get; }

        bool IsUnlocked { get; }
    }
}
