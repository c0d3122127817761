/*
 * Cooks and harvests at oven cell 1 to check mastery points, the level-up popup and the changed
 * recipe values, then checks how rewards are built, placed and applied. CookAndHarvest asserts
 * that each step succeeds. It finishes the cook with Fertilize instead of waiting, and runs frames
 * between steps so the harvest and its rewards take effect.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Game.Mastery;
using Belsavel.Rewards;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The user has mastered strawberry tarts to level 1 (2 of 5 points); level 1 gives a quarter
	/// more servings and a quarter off the cook time. Sugar cookies have no mastery.
	/// </summary>
	public class MasteryTests : Scene
	{
		private static void CookAndHarvest(int craftId)
		{
			var oven = Object.FindObjectsOfType<CookingCellBehaviour>().Single(cell => cell.Cell.CellId == 1);
			Assert.True(oven.StartCraft(craftId));
			Assert.True(oven.Fertilize());
			RunFrames(2);
			Assert.True(oven.Harvest());
			RunFrames(1);
		}

		[Fact]
		public void HarvestsEarnMasteryPointsAndALevelShowsItsPopupAndChangesTheRecipe()
		{
			StartGame();
			// Enough ingredients are stored for the tarts and the cookie; the tart starts at yield
			// 4, income 25 and cook time 120.
			BoardStorageManager.Instance.StoreBoardItem(1001001, 10, false);
			BoardStorageManager.Instance.StoreBoardItem(1001002, 10, false);
			BoardStorageManager.Instance.StoreBoardItem(1001003, 1, false);
			var tart = AppCraftList.Instance.LoadById(101);
			Assert.Equal(4, tart.Yield);
			Assert.Equal(25, tart.Income);
			Assert.Equal(120, tart.Maturity);

			CookAndHarvest(101);
			// Two harvests, one point each, take progress to 4 of 5 without the popup.
			CookAndHarvest(101);
			Assert.Equal(4, ItemMasteryManager.Instance.GetMasteryInfoForItem(1101001).MasteryProgress);
			Assert.False(IsOpen("CookingMasteredDialog"));
			int gems = UserInfo.Instance.FavorAmount;
			// The third harvest reaches the next level: yield 4 × 1.25 = 5, income 25 × 1.25 =
			// 31.25 shown as 31, and cook time 120 less a quarter = 90.
			CookAndHarvest(101);

			Assert.Equal(2, ItemMasteryManager.Instance.GetMasteryInfoForItem(1101001).MasteryLevel);
			// The level's 5 gems, less the 3 that finished the tart.
			Assert.Equal(gems + 2, UserInfo.Instance.FavorAmount);
			Assert.Equal("Strawberry Tart mastered!", Find("CookingMasteredDialog/Title").GetComponent<FontController>().text);
			Assert.Equal(5, tart.Yield);
			Assert.Equal(31, tart.Income);
			Assert.Equal(90, tart.Maturity);

			var cookie = AppCraftList.Instance.LoadById(106);
			Assert.False(cookie.IsMastery);
			// A craft without mastery earns no points and keeps its income.
			CookAndHarvest(106);
			Assert.Equal(0, ItemMasteryManager.Instance.GetMasteryInfoForItem(1101006).MasteryProgress);
			Assert.Equal(12, cookie.Income);
		}

		[Fact]
		public void TheGamesRewardsComeExperienceFirstWithTheirSoundsAndLieAroundWhereTheyWereEarned()
		{
			StartGame();
			// The factory lists the experience reward first and the cash second.
			var rewards = RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(new RewardDescriptor { cash = 10, experience = 5 });
			Assert.IsType<ExperienceReward>(rewards[0]);
			Assert.Equal("sfx_collect_xp.ogg", rewards[0].InteractiveSoundName);
			Assert.Equal("icon_coin_256x256.png", rewards[1].DisplaySpriteNameLarge);

			// Both pickups land within one unit of (4, 0, 6) on x and z, and on the ground at y 0.
			InteractiveRewardManager.Instance.Show(new RewardDescriptor { cash = 10, experience = 5 }, new Vector3(4f, 0f, 6f), RewardApplyType.ON_COLLECT, null);
			var pickups = Object.FindObjectsOfType<InteractiveReward>();
			Assert.Equal(2, pickups.Length);
			Assert.All(pickups, pickup => {
				Assert.InRange(pickup.transform.position.x, 3f, 5f);
				Assert.InRange(pickup.transform.position.z, 5f, 7f);
				Assert.Equal(0f, pickup.transform.position.y);
			});
			Assert.Equal("icon_xp", Find("InteractiveReward Experience").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Tap("InteractiveReward Coins");
			Assert.Contains("sound: sfx_collect_coin.ogg", Log.ToString());

			var unlock = new UnlockCraftReward(201);
			Assert.Equal("icon_cream_puff.png", unlock.DisplaySpriteName());
			unlock.Apply();
			Assert.True(DiscoveryManager.Instance.IsKnownRecipe(104));
		}
	}
}
