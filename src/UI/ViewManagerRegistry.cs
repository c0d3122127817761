namespace Belsavel.UI
{
	/// <summary>
	/// The view managers of the game; the start sets the main one, on the main canvas.
	/// </summary>
	public static class ViewManagerRegistry
	{
		public static ViewManager MainViewManager { get; set; }
	}
}
