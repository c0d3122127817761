/*
 * A quest task that is complete, with progress 1, once the recipe taught by the target discovery
 * is known. It checks this as it attaches, then listens for discovery events and completes on the
 * first one with the target discovery id.
 */
using Belsavel.Events;
using Belsavel.Quests;
using GameContext = Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    /// <summary>
    /// Done once the recipe that the task's discovery craft teaches is known: read as the task
    /// starts, and when it is learned.
    /// </summary>
    internal class HaveDiscoveryQuestTask : QuestTask
    {
        public HaveDiscoveryQuestTask(GameContext.QuestTaskMessage message, IQuest quest)
            : base(message, quest)
        {
        }

        private bool IsKnown
        {
            // Finds the craft that the target discovery teaches, then asks whether that craft's
            // base craft id is a known recipe.
            get { return DiscoveryManager.Instance.IsKnownRecipe(DiscoveryManager.Instance.CraftLearnedByDiscovery(TargetId).BaseCraft.craftId); }
        }

        public override void AttachToEvents()
        {
            // Checking before attaching lets a recipe learned before the task began still complete
            // it.
            if (IsKnown)
            {
                SetProgress(1);
            }
            EventManager.AttachListenerToEvent(DiscoveryEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            var discovery = eventReceived as DiscoveryEvent;
            // Progress above 0 means the task is already done, so a repeat discovery is left
            // unhandled.
            if (discovery == null || discovery.DiscoveryId != TargetId || GetProgress() > 0)
            {
                return false;
            }
            SetProgress(1);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(DiscoveryEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return AppQuestTaskType.QuestTaskHaveDiscovery;
        }
    }
}
