/*
 * Craft timing state (maturity, elapsed, remaining) and fertilize cost, plus starting a craft by
 * id and fertilizing it.
 */
namespace Belsavel.Crafting
{
    public interface ICraftModel
    {
        int CraftMaturity { get; }
        int CraftTimeElapsed { get; }
        int CraftTimeRemaining { get; }
        int FertilizeCost { get; }

        bool StartCraft(int craftId);

        bool Fertilize();
    }
}
