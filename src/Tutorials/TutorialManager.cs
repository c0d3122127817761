namespace Belsavel.Tutorials
{
	/// <summary>
	/// Plays the game's tutorials. No tutorial is loaded yet: the tutorial runner and its content
	/// come with the tutorials, so none starts and the game goes on as after a finished tutorial.
	/// </summary>
	public class TutorialManager : Singleton<TutorialManager>
	{
		/// <summary>
		/// Whether the tutorial started; a started tutorial takes over the screen.
		/// </summary>
		public bool PlayTutorial(int tutorialId)
		{
			return false;
		}

		public bool IsUserInTutorial()
		{
			return false;
		}
	}
}
