using Belsavel.Core.GameContext;

namespace Belsavel.Quests
{
	public interface IQuest
	{
		int Id { get; }
		/// <summary>
		/// True until the user has seen the quest.
		/// </summary>
		bool IsNew { get; set; }
		bool IsVisible { get; }
		bool IsExpired { get; }
		bool IsFeatured { get; }
		bool IsTimeDependent { get; }
		bool HasExpiredView { get; }
		QuestMessage GetData();
		/// <summary>
		/// Whether every task is done.
		/// </summary>
		bool CanComplete();
		/// <summary>
		/// Seconds until the quest expires; 0 once it has, or for a quest that never does.
		/// </summary>
		long GetTimeRemaining();
	}
}
