using Belsavel.Game;

namespace Belsavel.Quests
{
	/// <summary>
	/// Tells the player a quest has expired; closing the dialog closes the quest.
	/// </summary>
	public class QuestExpiredViewController : QuestDialogViewController
	{
		public QuestExpiredViewController(IQuest quest) : base(quest, "QuestExpiredDialog")
		{
		}

		protected override QuestDialogViewConfig MakeConfig()
		{
			return new QuestDialogViewConfig {
				title = _quest.GetData().title,
				message = AppSharedStrings.QuestItemExpiredText,
				icon = _quest.GetData().icon,
				onClose = _dialog.Hide
			};
		}

		protected override void OnDismissed()
		{
			QuestUIManager.Instance.CompleteExpiredQuest(_quest.Id, false);
		}
	}
}
