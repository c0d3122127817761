namespace Belsavel.UI
{
	/// <summary>
	/// A collection element's size, in UI units.
	/// </summary>
	public class Size
	{
		public float width;
		public float height;

		public Size(float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
