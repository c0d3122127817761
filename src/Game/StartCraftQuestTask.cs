/*
 * A quest task that counts craft starts. Once attached it listens for StartCraftEvent, and each
 * event whose CraftId equals TargetId adds one to progress. Detaching stops it listening.
 */
using Belsavel.Events;
using Belsavel.Quests;
using GameContext = Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    /// <summary>
    /// Counts the starts of the task's craft.
    /// </summary>
    internal class StartCraftQuestTask : QuestTask
    {
        /// <summary>
        /// Used only as the key for attaching and detaching; its craft id of 0 plays no part in
        /// matching.
        /// </summary>
        private static readonly StartCraftEvent kEventType = new StartCraftEvent(0);

        public StartCraftQuestTask(GameContext.QuestTaskMessage message, IQuest quest)
            : base(message, quest)
        {
        }

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(kEventType, this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            // Other event types and other crafts return false and leave progress as it is; a
            // matching start with progress 2 sets it to 3.
            var start = eventReceived as StartCraftEvent;
            if (start == null || start.CraftId != TargetId)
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
            return QuestTaskType.QuestTaskStartCraft;
        }
    }
}
