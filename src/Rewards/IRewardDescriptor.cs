namespace Belsavel.Rewards
{
	/// <summary>
	/// What a reward gives; a reward factory turns it into rewards.
	/// </summary>
	public interface IRewardDescriptor
	{
		int Cash { get; }

		int Experience { get; }

		int ItemId { get; }

		int ItemQuantity { get; }

		/// <summary>
		/// False where the item is already stored and the reward only shows it.
		/// </summary>
		bool ApplyItemReward { get; }
	}
}
