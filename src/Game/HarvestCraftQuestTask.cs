/*
 * A quest task that adds one to its progress for each harvest event whose craft id equals the
 * task's target id. It attaches and detaches with the same shared event object, and any other
 * event or craft id is left unhandled.
 */
using Belsavel.Events;
using Belsavel.Quests;
using GameContext = Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    /// <summary>
    /// Counts the harvests of the task's craft.
    /// </summary>
    internal class HarvestCraftQuestTask : QuestTask
    {
        /// <summary>
        /// Used only as the key when attaching and detaching; its craft id of 0 is never compared
        /// with anything.
        /// </summary>
        private static readonly HarvestCraftEvent kEventType = new HarvestCraftEvent(0);

        public HarvestCraftQuestTask(GameContext.QuestTaskMessage message, IQuest quest)
            : base(message, quest)
        {
        }

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(kEventType, this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            var harvest = eventReceived as HarvestCraftEvent;
            if (harvest == null || harvest.CraftId != TargetId)
            {
                return false;
            }
            SetProgress(GetProgress() + 1);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(kEventType, this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskHarvestCraft;
        }
    }
}
