namespace Belsavel.Tutorials
{
	/// <summary>
	/// An action that is loaded and done at once: the tutorial goes on as soon as it has started.
	/// </summary>
	public abstract class TutorialAction : ITutorialAction
	{
		public abstract void OnActionStarted();

		public abstract void OnActionEnded();

		public virtual bool IsExitConditionMet()
		{
			return true;
		}

		public virtual bool IsFinishedLoading()
		{
			return true;
		}

		public virtual void LoadFromMessage(TutorialActionMessage message)
		{
		}
	}
}
