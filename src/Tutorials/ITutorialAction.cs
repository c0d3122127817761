namespace Belsavel.Tutorials
{
	/// <summary>
	/// One action of a tutorial step, made from its message. The tutorial starts it, waits until
	/// it has finished loading and its exit condition is met, and ends it with its step.
	/// </summary>
	public interface ITutorialAction
	{
		void OnActionStarted();

		void OnActionEnded();

		bool IsExitConditionMet();

		bool IsFinishedLoading();

		void LoadFromMessage(TutorialActionMessage message);
	}
}
