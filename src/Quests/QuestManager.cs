using System.Collections.Generic;
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.Currency;

namespace Belsavel.Quests
{
	/// <summary>
	/// Runs the quests of the game context. A quest starts once the quest before it in its chain
	/// is done and the user has its level; it completes when its tasks are done, which pays its
	/// reward and may start the next. An expired quest can still be closed, its reward bought with
	/// gems.
	/// </summary>
	public class QuestManager : GameContextModel<QuestListMessage, QuestManager>
	{
		public delegate void QuestDelegate(IQuest quest);
		public delegate void QuestTaskDelegate(IQuestTask task);

		public static event QuestTaskDelegate OnQuestTaskProgress = delegate {};
		public static event QuestDelegate OnQuestComplete = delegate {};
		public static event QuestDelegate OnQuestStarted = delegate {};

		private List<Quest> _quests = new List<Quest>();

		public IEnumerable<Quest> Quests
		{
			get { return _quests; }
		}

		void Awake()
		{
			GameContextController.OnGameContextUpdated += HandleOnGameContextUpdated;
			UserLevelManager.OnUserLevelChanged += HandleOnUserLevelChanged;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			GameContextController.OnGameContextUpdated -= HandleOnGameContextUpdated;
			UserLevelManager.OnUserLevelChanged -= HandleOnUserLevelChanged;
			StopQuests();
		}

		void HandleOnGameContextUpdated(Dictionary<string, object> updatedKeys)
		{
			if (!updatedKeys.ContainsKey(propertyName))
			{
				return;
			}
			StopQuests();
			_quests = Data.quests.Select(message => new Quest(message, Data.userQuests.Find(state => state.questId == message.id))).ToList();
			foreach (var quest in _quests.Where(quest => quest.IsStarted && !quest.IsCompleted))
			{
				quest.Start(quest.State);
			}
			StartAvailableQuests();
		}

		void HandleOnUserLevelChanged(int level)
		{
			StartAvailableQuests();
		}

		private void StopQuests()
		{
			foreach (var quest in _quests)
			{
				quest.Stop();
			}
		}

		public IQuest LoadQuestById(int questId)
		{
			return _quests.Find(quest => quest.Id == questId);
		}

		/// <summary>
		/// The quest whose reward unlocks the craft, while it is not complete, or 0.
		/// </summary>
		public int QuestIdLockingCraftId(int craftId)
		{
			var quest = _quests.Find(candidate => candidate.GetData().rewardUnlockCraftId == craftId && !candidate.IsCompleted);
			return quest == null ? 0 : quest.Id;
		}

		public void OnTaskProgress(QuestTask task)
		{
			var quest = (Quest)task.Quest;
			quest.State.taskProgress = quest.Tasks.Select(questTask => questTask.GetProgress()).ToList();
			OnQuestTaskProgress(task);
			if (quest.CanComplete() && !quest.IsExpired)
			{
				Complete(quest, false);
				StartAvailableQuests();
			}
		}

		public bool IsChainQuest(IQuest quest)
		{
			return quest.GetData().parentQuestId != 0 || _quests.Any(next => next.GetData().parentQuestId == quest.Id);
		}

		public QuestChain FindQuestChain(IQuest quest)
		{
			while (quest.GetData().parentQuestId != 0 && LoadQuestById(quest.GetData().parentQuestId) != null)
			{
				quest = LoadQuestById(quest.GetData().parentQuestId);
			}
			var chain = new List<IQuest>();
			for (; quest != null; quest = _quests.Find(next => next.GetData().parentQuestId == chain.Last().Id))
			{
				chain.Add(quest);
			}
			return new QuestChain(chain);
		}

		/// <summary>
		/// The gems that buy the reward of the chain's final quest, or of the quest itself.
		/// </summary>
		public int GetFinalChainExpirationRewardFavorCost(IQuest quest)
		{
			var rewardQuest = IsChainQuest(quest) ? FindQuestChain(quest).FinalQuest : quest;
			return rewardQuest.GetData().expirationRewardFavorCost;
		}

		/// <summary>
		/// Closes an expired quest, buying its reward when asked; false, and nothing done, when the
		/// quest has not expired or the user cannot pay.
		/// </summary>
		public bool CompleteExpiredQuest(int questId, bool buyReward)
		{
			var quest = (Quest)LoadQuestById(questId);
			if (quest == null || !quest.IsExpired)
			{
				return false;
			}
			if (buyReward && !CurrencyManager.Instance.SpendCurrency(GetFinalChainExpirationRewardFavorCost(quest), CurrencyManager.CurrencyType.FAVORPOINTS))
			{
				return false;
			}
			var rewardQuest = IsChainQuest(quest) ? (Quest)FindQuestChain(quest).FinalQuest : quest;
			quest.Stop();
			quest.State.completed = true;
			if (buyReward)
			{
				GrantReward(rewardQuest);
			}
			ChangeEventController.Instance.AddChangeEvent(new QuestCompleteChangeEventMessage(questId, buyReward));
			return true;
		}

		private void Complete(Quest quest, bool boughtReward)
		{
			quest.Stop();
			quest.State.completed = true;
			GrantReward(quest);
			ChangeEventController.Instance.AddChangeEvent(new QuestCompleteChangeEventMessage(quest.Id, boughtReward));
			VisibleQuestList.Instance.UpdateQuestList();
			OnQuestComplete(quest);
		}

		private void GrantReward(Quest quest)
		{
			var message = quest.GetData();
			if (message.rewardItemId > 0 && message.rewardItemQuantity > 0)
			{
				BoardStorageManager.Instance.StoreBoardItem(message.rewardItemId, message.rewardItemQuantity, false);
			}
		}

		/// <summary>
		/// Starts each quest whose chain and level allow it.
		/// </summary>
		private void StartAvailableQuests()
		{
			var started = new List<Quest>();
			foreach (var quest in _quests.Where(quest => !quest.IsStarted))
			{
				var parent = (Quest)LoadQuestById(quest.GetData().parentQuestId);
				if ((parent == null || parent.IsCompleted) && UserInfo.Instance.Level >= quest.GetData().minLevel)
				{
					var state = new UserQuestMessage { questId = quest.Id };
					Data.userQuests.Add(state);
					quest.Start(state);
					started.Add(quest);
				}
			}
			VisibleQuestList.Instance.UpdateQuestList();
			// A task that counts what the board holds, its population, reads it as its quest starts.
			if (started.Count > 0)
			{
				Events.EventManager.BroadcastEvent(Events.ChangePopulationEvent.GetSharedEvent());
			}
			foreach (var quest in started)
			{
				OnQuestStarted(quest);
			}
			// One whose tasks were done as it started, such as having a recipe already known, completes.
			foreach (var quest in started.Where(quest => quest.CanComplete() && !quest.IsCompleted))
			{
				OnTaskProgress(quest.Tasks.First());
			}
		}
	}
}
