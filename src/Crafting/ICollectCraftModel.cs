/*
 * Collects a craft and returns a bool result for the caller to check.
 */
namespace Belsavel.Crafting
{
    public interface ICollectCraftModel
    {
        bool CollectCraft();
    }
}
