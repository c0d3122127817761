namespace Belsavel.Social
{
	/// <summary>
	/// What the social screen does after its button acts.
	/// </summary>
	public enum SocialViewFlow
	{
		SocialViewContinue,
		SocialViewDismiss,
		SocialViewDoNothing
	}
}
