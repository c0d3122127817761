namespace Belsavel.Rewards
{
	/// <summary>
	/// What a reward gives; a reward factory turns it into rewards.
	/// </summary>
	public interface IRewardDescriptor
	{
		int Cash { get; }

		int Experience { get; }

		/// <summary>
		/// Gems.
		/// </summary>
		int FavorPoints { get; }

		int ItemId { get; }

		int ItemQuantity { get; }

		/// <summary>
		/// False where the item is already stored and the reward only shows it.
		/// </summary>
		bool ApplyItemReward { get; }

		/// <summary>
		/// The discovery craft whose recipe the reward teaches; 0 for none.
		/// </summary>
		int UnlockCraftId { get; }
	}
}
