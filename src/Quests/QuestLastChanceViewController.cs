/*
 * Builds the last-chance dialog for an expired quest, priced at the gem cost of its chain's final
 * quest, and settles the quest through the UI manager either by the buy button or by dismissal.
 * The _bought flag links the two paths so a quest closed by purchase is not closed a second time
 * when its dialog goes away.
 */
using System;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.UI;

namespace Belsavel.Quests
{
	/// <summary>
	/// Offers the reward of an expired quest for gems. Buying closes the quest with its reward;
	/// closing the dialog closes it without.
	/// </summary>
	public class QuestLastChanceViewController : QuestDialogViewController
	{
		private Action _onSuccessfulPurchase = delegate {};
		private bool _bought;

		public QuestLastChanceViewController(IQuest quest) : base(quest, "QuestLastChanceDialog")
		{
		}

		public void SetOnSuccessfulPurchaseLastChance(Action onSuccessfulPurchase)
		{
			// A null callback is swapped for an empty delegate so Buy can always call it.
			_onSuccessfulPurchase = onSuccessfulPurchase ?? delegate {};
		}

		protected override QuestDialogViewConfig MakeConfig()
		{
			return new QuestDialogViewConfig {
				title = AppSharedStrings.QuestLastChanceConfirmHeader,
				message = RewardText(_quest.GetData()),
				icon = _quest.GetData().icon,
				buyText = QuestManager.Instance.GetFinalChainExpirationRewardFavorCost(_quest).ToString(),
				onClose = _dialog.Hide,
				onBuy = Buy
			};
		}

		private static string RewardText(QuestMessage message)
		{
			// A recipe reward takes precedence over any item; otherwise an item with a cell prefab
			// on the board counts as a shop item.
			if (message.rewardUnlockCraftId > 0)
			{
				return AppSharedStrings.QuestLastChanceRewardRecipe;
			}
			var item = AppItemList.Instance.LoadById(message.rewardItemId);
			bool shopItem = item != null && item.CellBoardItem != null && !string.IsNullOrEmpty(item.CellBoardItem.cellPrefab);
			return shopItem ? AppSharedStrings.QuestLastChanceRewardShopItem : AppSharedStrings.QuestLastChanceRewardOtherItem;
		}

		/// <summary>
		/// Without the gems, the dialog stays and says so.
		/// </summary>
		private void Buy()
		{
			if (!QuestUIManager.Instance.CompleteExpiredQuest(_quest.Id, true))
			{
				MessageViewController.Present(new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FailMessageBodyNotEnoughFavor), ViewPresentation.Immediate);
				return;
			}
			// Set before Hide so that OnDismissed, when the dismissal arrives, skips the close
			// without reward.
			_bought = true;
			_dialog.Hide();
			_onSuccessfulPurchase();
		}

		protected override void OnDismissed()
		{
			if (!_bought)
			{
				QuestUIManager.Instance.CompleteExpiredQuest(_quest.Id, false);
			}
		}
	}
}
