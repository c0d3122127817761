/*
 * Gives the data, of type T, for a collection element's index.
 */
namespace Belsavel.UI
{
	public interface ICollectionElementDataProvider<T>
	{
		T GetElementData(int index);
	}
}
