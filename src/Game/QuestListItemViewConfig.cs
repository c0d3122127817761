/*
 * A struct of public fields configuring a quest list item view.
 */
namespace Belsavel.Game
{
	public struct QuestListItemViewConfig
	{
		public QuestListCollectionViewController controller;
		public Belsavel.Quests.IQuest quest;
		public bool newBadgeVisible;
		public string questIconUrl;
		public string questIconFilename;
	}
}
