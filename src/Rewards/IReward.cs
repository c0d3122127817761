namespace Belsavel.Rewards
{
	/// <summary>
	/// Something the player is given: applying it gives it, and it tells how it is shown.
	/// </summary>
	public interface IReward
	{
		string InteractiveSoundName { get; set; }

		string DisplaySpriteNameLarge { get; set; }

		void Apply();

		int Count();

		string DisplaySpriteName();

		string DisplayText();
	}
}
