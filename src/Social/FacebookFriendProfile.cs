namespace Belsavel.Social
{
	/// <summary>
	/// A Facebook friend of the user, with their level in the game.
	/// </summary>
	public class FacebookFriendProfile : IFBUserProfile
	{
		public FacebookFriendProfile(string fbuid, string fullname, int level)
		{
			Fbuid = fbuid;
			Fullname = fullname;
			PictureLink = FacebookHelper.Instance.GraphProfilePictureUrlForFbuid(fbuid, "square");
			Level = level;
		}

		public string Fbuid { get; private set; }

		public string Fullname { get; private set; }

		public string PictureLink { get; private set; }

		public int Level { get; private set; }
	}
}
