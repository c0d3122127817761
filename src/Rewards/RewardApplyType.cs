namespace Belsavel.Rewards
{
	/// <summary>
	/// When a shown reward is granted: ON_COLLECT once the player picks it up.
	/// </summary>
	public enum RewardApplyType
	{
		ON_COLLECT
	}
}
