namespace Belsavel.Social
{
	/// <summary>
	/// Keeps which rows of the social screen are selected, by their social id.
	/// </summary>
	public interface ISocialSelectionDelegate
	{
		bool IsSocialIdSelected(string socialId);

		bool AddSelectedSocialId(string socialId);

		bool RemoveSelectedSocialId(string socialId);
	}
}
