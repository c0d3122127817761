namespace Belsavel.UI
{
	/// <summary>
	/// Told when a collection view on its object has laid its elements out.
	/// </summary>
	public interface ICollectionViewCallbackSubscriber
	{
		void OnCollectionLayoutComplete(ICollectionView collectionView);
	}
}
