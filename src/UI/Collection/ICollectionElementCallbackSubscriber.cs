namespace Belsavel.UI
{
	/// <summary>
	/// Fills an element when the collection view shows it, and lets it go when it leaves.
	/// </summary>
	public interface ICollectionElementCallbackSubscriber
	{
		void OnSetupElement(ICollectionViewElement element);

		void OnCleanupElement(ICollectionViewElement element);
	}
}
