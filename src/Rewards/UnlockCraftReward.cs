using System;
using Belsavel.Core;
using Belsavel.Game;

namespace Belsavel.Rewards
{
	/// <summary>
	/// A recipe that the reward teaches; the game decides how it is taught and which picture shows
	/// it.
	/// </summary>
	public class UnlockCraftReward : Reward
	{
		private const string kDisplaySpriteName = "icon_recipe_unlock.png";

		public static IHook<UnlockCraftReward, string> displaySpriteNameHook = new NullHook<UnlockCraftReward, string>();

		public static Action<UnlockCraftReward> UnlockCraftRewardHook = delegate { };

		public UnlockCraftReward(int craftId) : base(1)
		{
			CraftId = craftId;
		}

		public int CraftId { get; private set; }

		public override void Apply()
		{
			UnlockCraftRewardHook(this);
		}

		public override string DisplaySpriteName()
		{
			return displaySpriteNameHook.GetValue(this, kDisplaySpriteName);
		}

		public override string DisplayText()
		{
			return AppCraftList.Instance.LoadById(CraftId).Name;
		}
	}
}
