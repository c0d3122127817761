namespace Belsavel.Tutorials
{
	/// <summary>
	/// An action that does nothing and is done at once.
	/// </summary>
	public class NullTutorialAction : TutorialAction
	{
		public override void OnActionStarted()
		{
		}

		public override void OnActionEnded()
		{
		}
	}
}
