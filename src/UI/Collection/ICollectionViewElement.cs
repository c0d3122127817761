/*
 * An element of a collection view, given its index on each reload.
 */
namespace Belsavel.UI
{
	public interface ICollectionViewElement
	{
		int Index { get; set; }
	}
}
