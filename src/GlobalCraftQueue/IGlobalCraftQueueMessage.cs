/*
 * Exposes the base queue message and the favor cost to unlock a given slot index.
 */
namespace Belsavel.GlobalCraftQueue
{
    public interface IGlobalCraftQueueMessage
    {
        GlobalCraftQueueMessage BaseGlobalCraftQueue { get; }

        int UnlockSlotFavorCost(int slotIndex);
    }
}
