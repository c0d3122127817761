/*
 * Counts discoveries toward a quest while attached to the shared discovery event. Each matching
 * event adds one to progress; other events are left unhandled. DiscoveryManager broadcasts the
 * event with the discovery craft's id.
 */
using Belsavel.Events;
using Belsavel.Quests;
using GameContext = Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    /// <summary>
    /// Counts the learning of the recipe that the task's discovery craft teaches.
    /// </summary>
    internal class DiscoveryQuestTask : QuestTask
    {
        public DiscoveryQuestTask(GameContext.QuestTaskMessage message, IQuest quest)
            : base(message, quest)
        {
        }

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(DiscoveryEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent(IEvent eventReceived)
        {
            var discovery = eventReceived as DiscoveryEvent;
            // TargetId is compared with that craft id, and false marks the event as not handled by
            // this task.
            if (discovery == null || discovery.DiscoveryId != TargetId)
            {
                return false;
            }
            SetProgress(GetProgress() + 1);
            return true;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(DiscoveryEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return AppQuestTaskType.QuestTaskDiscovery;
        }
    }
}
