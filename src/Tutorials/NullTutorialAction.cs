namespace Belsavel.Tutorials
{
	/// <summary>
	/// An action that does nothing and is done at once.
	/// </summary>
	public class NullTutorialAction : ITutorialAction
	{
		public void OnActionStarted()
		{
		}

		public void OnActionEnded()
		{
		}

		public bool IsExitConditionMet()
		{
			return true;
		}

		public bool IsFinishedLoading()
		{
			return true;
		}

		public void LoadFromMessage(TutorialActionMessage message)
		{
		}
	}
}
