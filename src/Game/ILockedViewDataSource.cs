/*
 * Content for a locked view: header and message, guide name, thumbnail and job, expansion and
 * level requirements with whether each one is met, and a close handler.
 */
namespace Belsavel.Game
{
	public interface ILockedViewDataSource
	{
		string LockedMessageHeader { get; }

		string LockedMessage { get; }

		string GuideName { get; }

		string GuideThumbnail { get; }

		string GuideJobName { get; }

		bool HasExpansionRequirement { get; }

		int MinExpansion { get; }

		int UserExpansionCount { get; }

		bool IsExpansionRequirementMet { get; }

		int MinLevel { get; }
		
		bool IsLevelRequirementMet { get; }

		void OnCloseDialog();
	}
}
