namespace Belsavel.Social
{
	/// <summary>
	/// A Facebook friend as the social screens show them.
	/// </summary>
	public interface IFBUserProfile
	{
		string Fbuid { get; }

		string Fullname { get; }

		string PictureLink { get; }

		/// <summary>
		/// Their level in the game, or 0 for one who does not play.
		/// </summary>
		int Level { get; }
	}
}
