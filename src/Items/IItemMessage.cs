/*
 * Exposes the base ItemMessage through the read-only BaseItem property.
 */
using Belsavel.Quests;
using Belsavel.UI;
using Belsavel.Currency;
using Belsavel.CellBoard;
using Belsavel.CurrencyShop;

namespace Belsavel.Items
{
    public interface IItemMessage
    {
        ItemMessage BaseItem { get; }
    }
}
