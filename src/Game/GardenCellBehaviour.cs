/*
 * Craft cell whose only change is building a HarvestGardenCraftModel for the given cell id.
 */
using Belsavel.Core;
using Belsavel.Actions;
using Belsavel.CellBoard;
using Belsavel.Crafting;
using Belsavel.Crafting.ChangeEvents;
using Belsavel.Items;
using UnityEngine;
using Belsavel.UI;

namespace Belsavel.Game
{
    public class GardenCellBehaviour : CraftCellBehaviour
    {
        protected override IHarvestCraftModel LoadHarvestCraftModel(ulong cellId)
        {
            return new HarvestGardenCraftModel(cellId);
        }
    }
}
