using System.Collections.Generic;
using System.Linq;

namespace Belsavel.Quests
{
	/// <summary>
	/// Quests that follow one another, first to last.
	/// </summary>
	public class QuestChain
	{
		private readonly List<IQuest> _quests;

		public QuestChain(List<IQuest> quests)
		{
			_quests = quests;
		}

		public IQuest FinalQuest
		{
			get { return _quests.Last(); }
		}
	}
}
