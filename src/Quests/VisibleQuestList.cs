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

		/// <summary>
		/// Whether the quest, or the nearest quest before it in its chain, is on the list; that
		/// quest's id comes out, or 0.
		/// </summary>
		public bool IsQuestIdOrParentVisible(int questId, out int visibleQuestId)
		{
			var quest = QuestManager.Instance.LoadQuestById(questId);
			while (quest != null)
			{
				if (_questList.Contains(quest))
				{
					visibleQuestId = quest.Id;
					return true;
				}
				quest = QuestManager.Instance.LoadQuestById(quest.GetData().parentQuestId);
			}
			visibleQuestId = 0;
			return false;
		}

		/// <summary>
		/// Drops the quests that have been completed or are no longer shown.
		/// </summary>
		public void FilterCurrentQuestList()
		{
			_questList = _questList.OfType<Quest>().Where(quest => quest.IsStarted && !quest.IsCompleted && quest.IsVisible).ToList<IQuest>();
		}

		public void SortCurrentQuestList()
		{
			_questList = _questList.OrderByDescending(quest => quest.IsFeatured).ThenByDescending(quest => quest.IsNew).ThenBy(quest => quest.Id).ToList();
		}
	}
}
