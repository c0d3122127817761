/*
 * The surface for hooking a collection view to its provider and subscriber, and reloading it.
 */
namespace Belsavel.UI
{
	public interface ICollectionView
	{
		ICollectionElementCallbackSubscriber ElementCallbackSubscriber { set; }

		ICollectionViewDataProvider DataProvider { set; }

		CollectionElementSelector ElementSelector { get; }

		void ReloadData();
	}
}
