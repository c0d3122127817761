/*
 * Coordinates quest-related UI around QuestManager events. PreInitialzeSetup starts a tracker that
 * records quest completions. Initialize must run afterwards: it stops that tracker, subscribes to
 * quest events, presents mandatory intro views for new quests, replays the recorded completions as
 * completion views, and returns an IDisposable that removes the subscriptions. The manager keeps a
 * single last-seen quest id. QuestIntroViewController sets it when an intro shows, and
 * MarkQuestSeen later clears IsNew on that quest. Player selections are also routed here: new
 * quests lead to intro views, and expired quests lead to last-chance or expired views priced in
 * favor points.
 */
using System;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Quests;
using Belsavel.Rewards;
using Belsavel.UI;


namespace Belsavel.Game
{
    public class QuestUIManager : Singleton<QuestUIManager>
    {
        /// <summary>
        /// Sentinel meaning no quest. It is both the initial last-seen id and the default selection
        /// for the quest view.
        /// </summary>
        const int kNullQuestId = -1;

        int _lastSeenQuestId;
        /// <summary>
        /// Records completions that happen between PreInitialzeSetup and Initialize, so they can be
        /// shown once the UI is ready.
        /// </summary>
        QuestCompletionTracker _questCompleteTracker = new QuestCompletionTracker();
        QuestArrowModel _questArrowModel;

        protected QuestUIManager()
        {
            _questArrowModel = new QuestArrowModel();
            _lastSeenQuestId = kNullQuestId;
        }

        public QuestArrowModel QuestArrowModel
        {
            get { return _questArrowModel; }
        }


        public void PreInitialzeSetup()
        {
            _questCompleteTracker.StartListeningForQuestCompletion();
        }
        
        public IDisposable Initialize()
        {
            // The tracker stops before the direct listeners are added. After this point,
            // completions go straight to OnQuestCompleted, and those recorded so far are replayed
            // below.
            _questCompleteTracker.StopListentingForQuestCompletion();
            AddListeners();
            foreach (IQuest quest in VisibleQuestList.Instance.QuestList)
            {
                if (HasNewIncompleteMandatoryIntroView(quest))
                {
                    // These intros use Background presentation and open the quest view when they
                    // hide.
                    ShowIntroView(quest, true, ViewPresentation.Background);
                }
            }

            foreach (var completedQuestId in _questCompleteTracker.CompletedQuestIds)
            {
                IQuest completedQuest = QuestManager.Instance.LoadQuestById(completedQuestId);
                ShowQuestCompleted(completedQuest);
            }
            // The Unsubscriber holds delegates for the same three handler methods on this
            // instance, so removing them matches the handlers that AddListeners attached.
            return new Unsubscriber(OnQuestProgress, OnQuestCompleted, OnQuestStarted);
        }

        private class Unsubscriber : IDisposable
        {
            private QuestManager.QuestTaskDelegate _onQuestProgress;
            private QuestManager.QuestDelegate _onQuestCompleted;
            private QuestManager.QuestDelegate _onQuestStarted;

            public Unsubscriber(QuestManager.QuestTaskDelegate progress, QuestManager.QuestDelegate completed, QuestManager.QuestDelegate started)
            {
                _onQuestProgress = progress;
                _onQuestCompleted = completed;
                _onQuestStarted = started;
            }

            public void Dispose()
            {
                QuestManager.OnQuestTaskProgress -= _onQuestProgress;
                QuestManager.OnQuestComplete -= _onQuestCompleted;
                QuestManager.OnQuestStarted -= _onQuestStarted;
            }
        }
        public void PresentQuestViewController(int selectedQuestId = kNullQuestId)
        {
            // The arrow model is cleared whenever the quest view is presented.
            _questArrowModel.Clear();
            
            if (selectedQuestId != kNullQuestId)
            {
                IQuest quest = QuestManager.Instance.LoadQuestById(selectedQuestId);
                // Selecting a quest that is still new re-sorts the visible quest list before the
                // view opens.
                if (quest.IsNew)
                {
                    OnQuestUIStatusUpdate();
                }
            }
            QuestViewController.Present(new QuestViewController(selectedQuestId));
        }

        public bool CanAffordCompleteExpiredQuest(int questId)
        {
            IQuest quest = QuestManager.Instance.LoadQuestById(questId);
            int rewardFavorCost = QuestManager.Instance.GetFinalChainExpirationRewardFavorCost(quest);
            // The cost is the favor-point price of the final reward for an expired quest chain.
            return CurrencyManager.Instance.CheckIfUserCanAfford(rewardFavorCost, CurrencyManager.CurrencyType.FAVORPOINTS);
        }

        public int GetFinalChainExpirationCostMissing(int questId)
        {
            IQuest quest = QuestManager.Instance.LoadQuestById(questId);
            int rewardFavorCost = QuestManager.Instance.GetFinalChainExpirationRewardFavorCost(quest);
            // Returns how many favor points the player is short of that same cost.
            return CurrencyManager.Instance.CurrencyMissing(rewardFavorCost, CurrencyManager.CurrencyType.FAVORPOINTS);
        }
        public bool CompleteExpiredQuest(int questId, bool buyReward = true)
        {
            if (QuestManager.Instance.CompleteExpiredQuest(questId, buyReward))
            {
                // After a successful completion the visible list is refreshed. On failure it is
                // left unchanged.
                VisibleQuestList.Instance.UpdateQuestList();
                return true;
            }

            return false;
        }
        
        public void OnNewQuestSelected(IQuest quest)
        {
            // A quest counts as seen only when it matches the single stored id. Example: the last
            // seen id is 7 and quest 9 is selected. MarkQuestSeen clears IsNew on quest 7, not on
            // quest 9. Quest 9's intro then shows and sets the stored id to 9.
            if (!IsQuestSeen(quest.Id))
            {
                MarkQuestSeen();

                if (HasIntroView(quest))
                {
                    ShowIntroView(quest, false, ViewPresentation.Immediate);
                }
            }
        }

        public void OnExpiredQuestSelected(IQuest quest, Action onPossibleLastChancePurchase)
        {
            // Nothing happens unless the quest is expired and has an expired view.
            if (!quest.IsExpired || !HasExpireView(quest))
            {
                return;
            }

            if (QuestManager.Instance.IsChainQuest(quest))
            {
                QuestChain questChain = QuestManager.Instance.FindQuestChain(quest);
                // For a chain, the last-chance check and the views use the chain's final quest
                // instead of the selected one.
                quest = questChain.FinalQuest;
            }

            if (HasLastChanceView(quest))
            {
                ShowQuestLastChanceView(quest, onPossibleLastChancePurchase, ViewPresentation.Immediate);
            }
            else
            {
                ShowQuestExpiredView(quest, ViewPresentation.Immediate);
            }
        }

        public void OnQuestUIStatusUpdate()
        {
            VisibleQuestList.Instance.SortCurrentQuestList();
        }

        void AddListeners()
        {
            QuestManager.OnQuestTaskProgress += OnQuestProgress;
            QuestManager.OnQuestComplete += OnQuestCompleted;
            QuestManager.OnQuestStarted += OnQuestStarted;
        }
        
        /// <summary>
        /// Does nothing, but it is still subscribed and unsubscribed together with the other two
        /// handlers.
        /// </summary>
        void OnQuestProgress(IQuestTask task)
        {
        }
        
        void OnQuestStarted(IQuest quest)
        {
            if (HasNewIncompleteMandatoryIntroView(quest))
            {
                ShowIntroView(quest, true, ViewPresentation.Background);
            }
        }
        
        void OnQuestCompleted(IQuest quest)
        {
            ShowQuestCompleted(quest);
        }

        bool CanShowQuestCompleted(IQuest quest)
        {
            // A null quest is never shown. Otherwise only visible quests get a completion view.
            if (quest == null)
            {
                return false;
            }

            return quest.IsVisible;
        }

        bool ShowQuestCompleted(IQuest quest)
        {
            if (!CanShowQuestCompleted(quest))
            {
                return false;
            }
            
            QuestCompleteViewController.Present(new QuestCompleteViewController(quest), ViewPresentation.Background);

            return true;
        }

        void ShowIntroView(IQuest quest, bool openQuestViewOnHide, ViewPresentation presentationType)
        {
            QuestIntroViewController.Present(new QuestIntroViewController(quest, openQuestViewOnHide), presentationType);
        }

        void ShowQuestExpiredView(IQuest quest, ViewPresentation presentationType)
        {
            QuestExpiredViewController.Present(new QuestExpiredViewController(quest), presentationType);
        }

        void ShowQuestLastChanceView(IQuest quest, Action onPossibleLastChancePurchase, ViewPresentation presentationType)
        {
            // Need to pass last chance purchase callback to view controller
            var controller = new QuestLastChanceViewController(quest);
            controller.SetOnSuccessfulPurchaseLastChance(onPossibleLastChancePurchase);
            QuestLastChanceViewController.Present(controller, presentationType);
        }

        bool HasNewIncompleteMandatoryIntroView(IQuest quest)
        {
            // All three conditions must hold: the quest is new, it has an intro message, and it
            // cannot be completed yet. Only then does the intro's mandatory flag decide the
            // result.
            if (quest.IsNew && HasIntroView(quest) && !quest.CanComplete())
            {
                var questMessage = quest.GetData();
                IntroViewMessage introView = questMessage.introView;
                return introView.mandatory;
            }
            return false;
        }

        bool HasIntroView(IQuest quest)
        {
            if (quest != null)
            {
                // A null quest or null quest data means there is no intro view.
                Belsavel.Core.GameContext.QuestMessage questMessage = quest.GetData();
                if (questMessage != null)
                {
                    return (questMessage.introView != null);
                }
            }

            return false;
        }
        
        bool HasExpireView(IQuest quest)
        {
            return quest != null && quest.HasExpiredView;
        }

        bool HasLastChanceView(IQuest quest)
        {
            if (quest != null)
            {
                Belsavel.Core.GameContext.QuestMessage questMessage = quest.GetData();
                // A gift needs a positive item id and a positive quantity. Example: favor cost 5,
                // item id 0, craft id 12 gives true through the craft unlock. A favor cost of 0
                // always gives false.
                bool hasGift = questMessage.rewardItemId > 0 && questMessage.rewardItemQuantity > 0;
                bool hasCraft = questMessage.rewardUnlockCraftId > 0;
                return questMessage.expirationRewardFavorCost > 0 && (hasGift || hasCraft);
            }

            return false;
        }

        public void MarkQuestSeen()
        {
            if (_lastSeenQuestId != kNullQuestId)
            {
                IQuest quest = QuestManager.Instance.LoadQuestById(_lastSeenQuestId);
                // Clears IsNew on the previously seen quest. When no quest has been seen yet,
                // nothing happens.
                quest.IsNew = false;
            }
        }

        public void SetQuestToSeen(int questId)
        {
            _lastSeenQuestId = questId;
        }

        public bool IsQuestSeen(int questId)
        {
            return _lastSeenQuestId == questId;
        }
    }
}
