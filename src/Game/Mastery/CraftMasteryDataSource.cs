/*
 * Supplies the mastery dialog's data for one item id: its name and thumbnail from the item list,
 * its level and progress from the mastery manager, and the next level's rewards as four parallel
 * arrays of names, images, amounts and descriptions. Each property asks the managers again on
 * every read, and each reward array builds its own reward list from the current mastery info's
 * reward descriptor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Rewards;

namespace Belsavel.Game.Mastery
{
	/// <summary>
	/// How far the user has mastered what a craft makes, the badges of its levels, and what the
	/// next level gives.
	/// </summary>
	public class CraftMasteryDataSource : ICraftMasteryViewData
	{
		private readonly int _itemId;

		public CraftMasteryDataSource(int itemId)
		{
			_itemId = itemId;
		}

		private ItemMasteryInfo MasteryInfo
		{
			get { return ItemMasteryManager.Instance.GetMasteryInfoForItem(_itemId); }
		}

		private List<IReward> NextLevelRewards
		{
			// A new reward list is made on every read, so each reward array below is built from
			// its own list.
			get { return ItemMasteryRewardsFactory.Instance.MakeRewardsWithDescriptor(MasteryInfo.RewardInfo); }
		}

		public string ItemName
		{
			get { return AppItemList.Instance.LoadById(_itemId).BaseItem.name; }
		}

		public string ItemThumbnail
		{
			get { return AppItemList.Instance.LoadById(_itemId).CellBoardItem.thumbnail; }
		}

		public int MasteryCurrentLevel
		{
			get { return MasteryInfo.MasteryLevel; }
		}

		public string MasteryCurrentLevelIcon
		{
			get { return MasteryLevelIcon(MasteryCurrentLevel); }
		}

		public string MasteryNextLevelIcon
		{
			get { return MasteryLevelIcon(MasteryCurrentLevel + 1); }
		}

		public int MasteryCurrentProgress
		{
			get { return MasteryInfo.MasteryProgress; }
		}

		public int MasteryNextThreshold
		{
			get { return MasteryInfo.MasteryThreshold; }
		}

		public string[] MasteryRewardNames
		{
			get { return NextLevelRewards.Select(RewardName).ToArray(); }
		}

		public string[] MasteryRewardImages
		{
			get { return NextLevelRewards.Select(reward => reward.DisplaySpriteName()).ToArray(); }
		}

		/// <summary>
		/// "+10%" more servings, "-20%" cook time, "x2" of an item, or the count.
		/// </summary>
		public string[] MasteryRewardAmounts
		{
			get { return NextLevelRewards.Select(RewardAmount).ToArray(); }
		}

		public string[] MasteryRewardDescriptions
		{
			// The reward's display text is used as the format, with the absolute count filled in,
			// so a count of -20 reads as 20.
			get { return NextLevelRewards.Select(reward => string.Format(reward.DisplayText(), Math.Abs(reward.Count()))).ToArray(); }
		}

		public static string MasteryLevelIcon(int level)
		{
			// Example: level 3 gives "icon_mastery_3.png".
			return string.Format("icon_mastery_{0}.png", level);
		}

		private static string RewardName(IReward reward)
		{
			// Types are tested in this order; a reward of none of the three types falls back to
			// its own display text.
			if (reward is RecurringIncomeReward)
				return AppSharedStrings.MasteryRewardServingString;
			if (reward is RecurringMaturityReward)
				return AppSharedStrings.MasteryRewardCookTimeString;
			if (reward is ItemReward)
				return AppSharedStrings.MasteryRewardItemString;
			return reward.DisplayText();
		}

		private static string RewardAmount(IReward reward)
		{
			if (reward is RecurringIncomeReward)
				return string.Format(AppSharedStrings.MasteryRewardAmountServingFormat, reward.Count());
			// Cook time uses the absolute count, so a count of -20 is formatted as 20; the other
			// types keep the sign.
			if (reward is RecurringMaturityReward)
				return string.Format(AppSharedStrings.MasteryRewardAmountCookTimeFormat, Math.Abs(reward.Count()));
			if (reward is ItemReward)
				return string.Format(AppSharedStrings.MasteryRewardAmountItemFormat, reward.Count());
			// Any other reward shows its plain count.
			return reward.Count().ToString();
		}
	}
}
