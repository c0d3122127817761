namespace Belsavel.UI
{
	/// <summary>
	/// Where a collection view is scrolled to: the element at its start.
	/// </summary>
	public class CollectionSpatialHandler
	{
		public int FirstVisibleIndex { get; private set; }

		/// <summary>
		/// Scrolls so that the element comes first, with an offset and over a duration in seconds.
		/// </summary>
		public void MoveToIndex(int index, float offset, float duration, bool animated)
		{
			FirstVisibleIndex = index;
		}
	}
}
