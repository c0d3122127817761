/*
 * Subscribes to static harvest and item-mastery events for as long as this component lives, and
 * answers each one by presenting a cooking popup immediately: a recipe-learned view when the
 * harvested craft counts as a discovery, and a mastered view on every mastery level gained.
 */
using UnityEngine;
using Belsavel.Crafting;
using Belsavel.Game.Mastery;

namespace Belsavel.Game.Crafting
{
    public class CookingEventPresenter : MonoBehaviour
    {
        private void Awake()
        {
            HarvestCraftModel.CellHarvested += HandleCellHarvested;
            ItemMasteryManager.ItemMasteryLevelGained += HandleItemMasteryLevelGained;
        }

        private void OnDestroy()
        {
            // The events are static, so skipping this would leave them holding this destroyed
            // component and still calling its handlers.
            HarvestCraftModel.CellHarvested -= HandleCellHarvested;
            ItemMasteryManager.ItemMasteryLevelGained -= HandleItemMasteryLevelGained;
        }

        private void HandleCellHarvested(ulong cellId, int craftId, int productItemId)
        {
            // Crafts that are not discoveries show nothing.
            if (Singleton<DiscoveryManager>.Instance.IsDiscoveryCraft(craftId))
            {
                CookingRecipeLearnedViewController viewController = new CookingRecipeLearnedViewController(craftId);
                CookingRecipeLearnedViewController.Present(viewController, Belsavel.UI.ViewPresentation.Immediate);
            }
        }

        private void HandleItemMasteryLevelGained(int itemId, ItemMasteryInfo masteryInfo, System.Collections.Generic.List<Belsavel.Rewards.IReward> rewardsApplied)
        {
            CookingMasteredViewController.Present(new CookingMasteredViewController(itemId), Belsavel.UI.ViewPresentation.Immediate);
        }
    }
}
