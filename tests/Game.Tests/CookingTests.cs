using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The oven (cell 1) and the stove (cell 2) stand idle; storage holds 5 strawberries, 3 flour
	/// and no sugar; the user has 20 gems and 12 social points.
	/// </summary>
	public class CookingTests : Scene
	{
		private static string Text(string path)
		{
			return Find(path).GetComponent<FontController>().text;
		}

		private static bool InState(string cell, string state)
		{
			return Find(cell).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void CookingUsesTheIngredientsAndTheFoodChangesAsItCooks()
		{
			StartGame();
			var oven = Find("Oven 1").GetComponent<CookingCellBehaviour>();

			Assert.True(oven.StartCraft(101));
			RunFrames(3);

			Assert.Equal(3, BoardStorageManager.Instance.GetNumberInStorage(1001001));
			Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			Assert.True(InState("Oven 1", "Crafting"));
			Assert.True(IsOpen("food_tart_dough"));
			Assert.Contains("sound: sfx_start_cook.ogg", Log.ToString());
			RunFrames(30 * 80);
			Assert.True(IsOpen("food_tart_baked"));
			Assert.False(IsOpen("food_tart_dough"));
			RunFrames(30 * 41);
			Assert.True(InState("Oven 1", "ReadyToHarvest"));
			Assert.False(oven.StartCraft(102));
		}

		[Fact]
		public void ASelectedCookingApplianceOffersToFinishForGemsOrSocialPoints()
		{
			StartGame();
			Find("Oven 1").GetComponent<CookingCellBehaviour>().StartCraft(101);
			Find("Stove 2").GetComponent<CookingCellBehaviour>().StartCraft(103);
			RunFrames(2);

			Tap("Oven 1");
			Assert.Equal("Strawberry Tart", Text("CraftingProgressView/Name"));
			Assert.Equal("2:00", Text("CraftingProgressView/Time"));
			Assert.Equal("3", Text("CraftingProgressView/SpeedUpButton/Cost"));
			Assert.Equal("6", Text("CraftingProgressView/SocialSpeedUpButton/Cost"));
			Tap("CraftingProgressView/SpeedUpButton");
			RunFrames(1);

			Assert.Equal(3, Server.ChangeEvents.OfType<CellChangeEvent>().Count());
			Assert.Equal(17, UserInfo.Instance.FavorAmount);
			Assert.True(InState("Oven 1", "ReadyToHarvest"));
			Assert.False(IsOpen("CraftingProgressView"));

			Tap("Stove 2");
			Assert.Equal("4", Text("CraftingProgressView/SocialSpeedUpButton/Cost"));
			Tap("CraftingProgressView/SocialSpeedUpButton");
			RunFrames(1);
			Assert.Equal(8, AppUserInfo.Instance.SocialPoint);
			Assert.True(InState("Stove 2", "ReadyToHarvest"));
		}
	}
}
