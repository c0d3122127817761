/*
 * Tracks the board's current population as this quest task's progress. Between AttachToEvents and
 * DetachFromEvents it listens for the shared population-change event. On each such event it
 * rereads the total from the board and stores it only when it differs from the stored progress.
 */
using Belsavel.Core;
using Belsavel.Events;
using Belsavel.Quests;
using Belsavel.CellBoard;
using GameContext = Belsavel.Core.GameContext;

namespace Belsavel.Game
{
    internal class PopulationHaveQuestTask : QuestTask
    {
        public PopulationHaveQuestTask(GameContext.QuestTaskMessage message, IQuest quest)
            : base(message, quest)
        {
        }

        public override void AttachToEvents()
        {
            EventManager.AttachListenerToEvent(ChangePopulationEvent.GetSharedEvent(), this);
        }

        protected override bool HandleReceivedEvent (IEvent eventReceived)
        {
            ChangePopulationEvent populationEvent = eventReceived as ChangePopulationEvent;
            if (populationEvent != null)
            {
                int population = BoardManager.Instance.getNumberOfPopulation();

                // Reports a change only when the value differs. For example, if progress is 12 and
                // the board reports 12, nothing is stored and false is returned.
                if (population != GetProgress ())
                {
                    // Progress is overwritten rather than added to, so it falls when the
                    // population drops.
                    SetProgress(population);
                    return true;
                }

                return false;
            }
            return false;
        }

        public override void DetachFromEvents()
        {
            EventManager.DetachListenerForEvent(ChangePopulationEvent.GetSharedEvent(), this);
        }

        public override QuestTaskType GetTaskType()
        {
            return QuestTaskType.QuestTaskPopulationHave;
        }

        protected override void SetSendChangeEventMode()
        {
            _sendCEMode = SendQTChangeEventMode.NeverSend;
        }
    }
}
