namespace Belsavel.Tutorials
{
	/// <summary>
	/// The dialog that a tutorial action shows.
	/// </summary>
	public interface ITutorialActionDialogDataSource
	{
		bool IsViewDismissed { get; }
	}
}
