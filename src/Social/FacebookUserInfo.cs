namespace Belsavel.Social
{
	public class FacebookUserInfo : IFBUserProfile
	{
		public FacebookUserInfo(string fbuid, string fullname, int level)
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
