namespace Belsavel.Core
{
	/// <summary>
	/// A rectangle of grid slots by its corner and size.
	/// </summary>
	public struct IntRect
	{
		public int x;
		public int y;
		public int width;
		public int height;
	}
}
