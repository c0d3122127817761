/*
 * Exposes the base CraftMessage and a fertilize cost for a given long time remaining.
 */
namespace Belsavel.Crafting
{
    public interface ICraftMessage
    {
		CraftMessage BaseCraft { get; }

        int FertilizeCost(long timeRemaining);
    }
}
