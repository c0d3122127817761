namespace Belsavel.UI
{
	/// <summary>
	/// A collection element's size, in UI units.
	/// </summary>
	public class Size
	{
		public int width;
		public int height;

		public Size(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
