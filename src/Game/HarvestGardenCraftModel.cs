/*
 * Passes the cell id to HarvestCraftModel and adds no behaviour of its own.
 */
using Belsavel.Crafting;

namespace Belsavel.Game
{
    public class HarvestGardenCraftModel : HarvestCraftModel
    {
        public HarvestGardenCraftModel(ulong cellId) : base(cellId)
        {
        }
    }
}
