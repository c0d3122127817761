namespace Belsavel.Social
{
	/// <summary>
	/// What the social screen shows and what its buttons do.
	/// </summary>
	public interface ISocialViewDataSource
	{
		string ExecuteButtonText { get; }

		void PresentCollectionViewController(SocialItemCollectionView collectionView);

		void OnClosePressed();

		void OnToggle(bool toggleOn);

		void OnExecuteButtonPressed();

		void UpdateSelectAll(bool toggleOn);
	}
}
