/*
 * Builds the quest-complete dialog from the quest's data. The message reads as quantity and name,
 * such as "3 Flour", and is null when the reward item id loads nothing. Closing hides the dialog.
 */
using Belsavel.Quests;

namespace Belsavel.Game
{
	/// <summary>
	/// Tells the player a quest is done, with its reward.
	/// </summary>
	public class QuestCompleteViewController : QuestDialogViewController
	{
		public QuestCompleteViewController(IQuest quest) : base(quest, "QuestCompleteDialog")
		{
		}

		protected override QuestDialogViewConfig MakeConfig()
		{
			var message = _quest.GetData();
			var reward = AppItemList.Instance.LoadById(message.rewardItemId);
			return new QuestDialogViewConfig {
				title = message.title,
				message = reward == null ? null : message.rewardItemQuantity + " " + reward.BaseItem.name,
				icon = message.icon,
				onClose = _dialog.Hide
			};
		}
	}
}
