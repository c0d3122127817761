namespace Belsavel.Social
{
	/// <summary>
	/// The user's own Facebook state: until when the HUD offers the login bonus.
	/// </summary>
	public class FacebookUserInfo : Singleton<FacebookUserInfo>
	{
		public long FBHUDDismissTime
		{
			get { return Game.AppUserInfo.Instance.UserInfo.fbHUDDismissTime; }
		}
	}
}
