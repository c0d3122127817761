using System.Collections.Generic;
using System.Linq;

namespace Belsavel.Quests
{
	/// <summary>
	/// The quests the player sees: started, not finished and not hidden; featured ones first, then
	/// new ones, then by id.
	/// </summary>
	public class VisibleQuestList
	{
		public static readonly VisibleQuestList Instance = new VisibleQuestList();

		private List<IQuest> _questList = new List<IQuest>();

		public List<IQuest> QuestList
		{
			get { return _questList; }
		}

		public void UpdateQuestList()
		{
			_questList = QuestManager.Instance.Quests.Where(quest => quest.IsStarted && !quest.IsCompleted && quest.IsVisible).ToList<IQuest>();
			SortCurrentQuestList();
		}

		public void SortCurrentQuestList()
		{
			_questList = _questList.OrderByDescending(quest => quest.IsFeatured).ThenByDescending(quest => quest.IsNew).ThenBy(quest => quest.Id).ToList();
		}
	}
}
