namespace Belsavel.Rewards
{
	/// <summary>
	/// The part that every reward shares: an amount, and how it sounds and looks when collected.
	/// </summary>
	public abstract class Reward : IReward
	{
		protected Reward(int amount)
		{
			Amount = amount;
		}

		protected int Amount { get; private set; }

		public string InteractiveSoundName { get; set; }

		public string DisplaySpriteNameLarge { get; set; }

		public abstract void Apply();

		public int Count()
		{
			return Amount;
		}

		public abstract string DisplaySpriteName();

		public abstract string DisplayText();
	}
}
