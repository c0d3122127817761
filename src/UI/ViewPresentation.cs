namespace Belsavel.UI
{
	/// <summary>
	/// Immediate shows a view at once; Background waits until no other view is showing.
	/// </summary>
	public enum ViewPresentation
	{
		Immediate,
		Background
	}
}
