namespace Belsavel.UI
{
	/// <summary>
	/// Tells a collection view how many elements it shows and the prefab of each.
	/// </summary>
	public interface ICollectionViewDataProvider
	{
		int GetElementsCount();

		string GetElementName(int index);

		string GetStandinName(int index);

		Size GetElementSize(int index);

		Size GetElementMinSize(int index);

		int GetElementFlexibleWidth(int index);

		int GetElementFlexibleHeight(int index);
	}
}
