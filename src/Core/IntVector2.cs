namespace Belsavel.Core
{
	/// <summary>
	/// A point of a grid.
	/// </summary>
	public struct IntVector2
	{
		public int x;
		public int y;

		public IntVector2(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
