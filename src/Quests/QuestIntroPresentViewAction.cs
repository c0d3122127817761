using System;
using Belsavel.UI;

namespace Belsavel.Quests
{
	/// <summary>
	/// Shows a quest's intro, unless its tasks are done by the time its turn comes.
	/// </summary>
	public class QuestIntroPresentViewAction : PresentViewAction
	{
		private readonly IQuest _quest;

		public QuestIntroPresentViewAction(Action show, float delay, IQuest quest) : base(show, delay)
		{
			_quest = quest;
		}

		public override bool ShouldShow()
		{
			return !_quest.CanComplete();
		}
	}
}
