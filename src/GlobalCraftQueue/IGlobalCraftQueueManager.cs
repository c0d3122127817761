/*
 * Manages global craft queues addressed by queue id and slot index: enqueueing, fertilizing,
 * storing and unlocking slots, with cost, timing, full and locked queries; it is also IDisposable.
 */
using System;
using System.Collections.Generic;
using Belsavel.CellBoard;
using Belsavel.ErrorHandling;

namespace Belsavel.GlobalCraftQueue
{

	public interface IGlobalCraftQueueManager : IDisposable
	{
		void Initialize();

		/// <summary>
		/// The cost and time queries take the current time from the caller as a long.
		/// </summary>
		int GetFertilizeCost(int craftQueueId, int slotIndex, long now);

		long TimeRemainingUntilSlotFinishes(int craftQueueId, int slotIndex, long now);

		int UnlockNextSlotCost(int craftQueueId);

		bool EnqueueGlobalCraft(int craftQueueId, int craftId);

		bool FertilizeGlobalCraft(int craftQueueId, int slotIndex);

		/// <summary>
		/// When slotIndex is omitted, it defaults to 0.
		/// </summary>
		bool StoreGlobalCraft(int craftQueueId, int slotIndex = 0);

		bool UnlockNextSlot(int craftQueueId);

		void AddGlobalCraftQueuesIfMissing(List<int> craftQueueIds);

		void AddIndividualGlobalCraftQueueIfMissing(int craftQueueId);
		
		bool IsGlobalCraftQueueFull(int globalCraftQueueId);

		bool IsGlobalCraftQueueLocked(int globalCraftQueueId);
	}
}
