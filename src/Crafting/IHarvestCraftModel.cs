/*
 * Harvests a craft; as an IErrorTracker, it also exposes an integer error code.
 */
using Belsavel.ErrorHandling;

namespace Belsavel.Crafting
{
    public interface IHarvestCraftModel : IErrorTracker
    {
        bool HarvestCraft();
    }
}
