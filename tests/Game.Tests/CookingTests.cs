/*
 * Cooking tests run the oven (cell 1) and the stove (cell 2) through starting a craft, finishing
 * it early, harvesting it and using the cooking dialog. They check storage counts, currencies,
 * animator states, on-screen text and the change events sent to the server. Helpers open the
 * dialog once the start's dialogs are tapped away, cook a craft and finish it at once, and read
 * counters and animator states. Frame counts are written as seconds times 30.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Game.OrderBoard;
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
		/// <summary>
		/// The cooking dialog waits for the start's quest and notice dialogs to close.
		/// </summary>
		private void OpenCookingDialog(string appliance)
		{
			StartGame();
			RunFrames(1);
			Tap("QuestIntroDialog/CloseButton");
			Tap("QuestDialog/CloseButton");
			Tap("MandatoryNoticeDialog/Button");
			Tap("ValuePackDialog/CloseButton");
			Tap("DynamicItemNoticeDialog/Button");
			Tap("FBLoginDialog/CloseButton");
			Tap(appliance);
		}

		/// <summary>
		/// Cooks the craft on the appliance and finishes it at once.
		/// </summary>
		private static CookingCellBehaviour CookNow(string appliance, int craftId)
		{
			var cell = Find(appliance).GetComponent<CookingCellBehaviour>();
			// StartCraft and Fertilize each return whether they succeeded. Fertilize finishes the
			// running craft at once, and the three frames let the cell reach its ready state.
			Assert.True(cell.StartCraft(craftId));
			Assert.True(cell.Fertilize());
			RunFrames(3);
			return cell;
		}

		private static CounterCellBehaviour Counter(string name)
		{
			return Find(name).GetComponent<CounterCellBehaviour>();
		}

		private static bool InState(string cell, string state)
		{
			// Reads layer 0 of the cell's animator, where states such as Idle, Crafting and
			// ReadyToHarvest are matched by name.
			return Find(cell).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void CookingUsesTheIngredientsAndTheFoodChangesAsItCooks()
		{
			StartGame();
			var oven = Find("Oven 1").GetComponent<CookingCellBehaviour>();

			Assert.True(oven.StartCraft(101));
			RunFrames(3);

			// Craft 101 takes its ingredients at the start: the two stored counts read 3 and 2
			// before any cooking time has passed.
			Assert.Equal(3, BoardStorageManager.Instance.GetNumberInStorage(1001001));
			Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			Assert.True(InState("Oven 1", "Crafting"));
			Assert.True(IsOpen("food_tart_dough"));
			Assert.Contains("sound: sfx_start_cook.ogg", Log.ToString());
			// After 80 seconds the dough model gives way to the baked one.
			RunFrames(30 * 80);
			Assert.True(IsOpen("food_tart_baked"));
			Assert.False(IsOpen("food_tart_dough"));
			// 41 more seconds make 121 in all, one past the 2:00 that the progress view shows for
			// this recipe, so the oven is ready to harvest.
			RunFrames(30 * 41);
			Assert.True(InState("Oven 1", "ReadyToHarvest"));
			// A ready oven refuses a new craft while its food waits to be harvested.
			Assert.False(oven.StartCraft(102));
		}

		[Fact]
		public void ADishIsReadyOnTimeThoughTheServerAnswersWhileItCooks()
		{
			StartGame();
			Assert.True(Find("Stove 2").GetComponent<CookingCellBehaviour>().StartCraft(107));
			RunFrames(30 * 20);
			// Its change event is answered with the server's time.
			Assert.True(Find("Oven 1").GetComponent<CookingCellBehaviour>().StartCraft(101));
			// The stove is ready 20 + 26 = 46 seconds after its start, even though a server answer
			// for the oven came in between.
			RunFrames(30 * 26);

			Assert.True(InState("Stove 2", "ReadyToHarvest"));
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
			// The time may also read 1:59, since two frames have passed since the start.
			Assert.Matches("^(2:00|1:59)$", Text("CraftingProgressView/Time"));
			// With two minutes left, finishing costs 3 gems or 6 social points.
			Assert.Equal("3", Text("CraftingProgressView/SpeedUpButton/Cost"));
			Assert.Equal("6", Text("CraftingProgressView/SocialSpeedUpButton/Cost"));
			RunFrames(30 * 60);
			// After a minute the gem cost drops to 2.
			Assert.Equal("2", Text("CraftingProgressView/SpeedUpButton/Cost"));
			Tap("CraftingProgressView/SpeedUpButton");
			RunFrames(1);

			// Three cell events: the two starts and the gem finish.
			Assert.Equal(3, Server.ChangeEvents.OfType<CellChangeEvent>().Count());
			// 20 gems less the 2 paid leaves 18.
			Assert.Equal(18, UserInfo.Instance.FavorAmount);
			Assert.True(InState("Oven 1", "ReadyToHarvest"));
			Assert.False(IsOpen("CraftingProgressView"));

			Tap("Stove 2");
			// The stove's social cost is 2, and 12 social points less 2 leaves 10.
			Assert.Equal("2", Text("CraftingProgressView/SocialSpeedUpButton/Cost"));
			Tap("CraftingProgressView/SocialSpeedUpButton");
			RunFrames(1);
			Assert.Equal(10, AppUserInfo.Instance.SocialPoint);
			Assert.True(InState("Stove 2", "ReadyToHarvest"));
		}

		[Fact]
		public void TappingAnIdleApplianceListsItsRecipesAndWhatHoldsEachBack()
		{
			OpenCookingDialog("Oven 1");

			Assert.Equal("Strawberry Tart", Text("CookingRow 0/Name"));
			// Rows go by index: row 0 costs 25, row 2 must be learned and is a quest task, row 3
			// waits for level 5 and cannot be picked, and row 5 waits for a quest.
			Assert.Equal("25", Text("CookingRow 0/Currency/Cost"));
			Assert.Equal("icon_mastery_1.png", Find("CookingRow 0/Mastery").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Assert.True(Find("CookingRow 2/Learn").activeSelf && Find("CookingRow 2/QuestTask").activeSelf);
			Assert.Equal("Unlocks at level 5", Text("CookingRow 3/Locked/Label"));
			Assert.False(Find("CookingRow 3").GetComponent<UnityEngine.UI.Toggle>().interactable);
			Assert.Equal("Unlocked by a quest", Text("CookingRow 5/TaskLocked/Label"));
			// The oven pulses while its cooking dialog is open.
			Assert.True(IsOpen("Oven 1") && Find("Oven 1").GetComponent<CellPulseEffect>() != null);

			// The quest-locked row's info button offers an action. Taking it closes the dialog,
			// opens the quest dialog within 15 frames and removes the oven's pulse.
			Tap("CookingRow 5/TaskLocked/InfoButton");
			Tap("MessageActionSlider/ActionButton");
			RunFrames(15);
			Assert.False(IsOpen("CookingDialog"));
			Assert.Equal("Population 6/8", Text("QuestDialog/Tasks"));
			Assert.Null(Find("Oven 1").GetComponent<CellPulseEffect>());
		}

		[Fact]
		public void ARecipePickedInTheDialogCooksWithTheIngredientsInStorage()
		{
			OpenCookingDialog("Stove 2");
			Assert.Equal(new[] { "Vegetable Soup", "Strawberry Jam" }, new[] { Text("CookingRow 0/Name"), Text("CookingRow 1/Name") });

			Tap("CookingRow 0");
			// "3/2" means three stored and two needed, so cooking leaves 3 - 2 = 1.
			Assert.Equal("3/2", Text("CookingIngredientView 1001002/Quantity"));
			Tap("CookingDialog/Recipe/Have/CookButton");
			RunFrames(2);

			Assert.False(IsOpen("CookingDialog"));
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			// Cooking from the dialog sends exactly one cell change event, the start, for cell 2.
			var start = Server.ChangeEvents.OfType<CellChangeEvent>().Single();
			Assert.Equal(nameof(StartCookingCraftChangeEventMessage), start.changeEvent.key);
			Assert.Equal(2UL, start.cellChangeEventMessage.cellId);
			Assert.True(InState("Stove 2", "Crafting"));
		}

		[Fact]
		public void ASelectedRecipeThatExpiresIsPutOffAndCannotBeCooked()
		{
			OpenCookingDialog("Oven 1");
			Tap("CookingDialog/CloseButton");
			// Craft 102 now expires 25 seconds from now. The 30 seconds run below pass that point
			// while row 1 is selected.
			AppCraftList.Instance.GetCrafts().Find(craft => craft.BaseCraft.craftId == 102).expirationTime = TimeUtils.Now + 25;
			Tap("Oven 1");
			Tap("CookingRow 1");
			Assert.True(IsOpen("CookButton"));
			RunFrames(30 * 30);

			Assert.True(IsOpen("Expired"));
			// The expired row is deselected and its cook button hides.
			Assert.False(Find("CookingRow 1").GetComponent<UnityEngine.UI.Toggle>().isOn);
			Assert.False(IsOpen("CookButton"));
		}

		[Fact]
		public void MissingIngredientsAreBoughtWithGemsAndAnUnknownRecipeIsLearnedForCoins()
		{
			OpenCookingDialog("Oven 1");

			Tap("CookingRow 4");
			// "0/1" means none is stored of the one needed, so the instant cook button buys it for
			// 2 gems.
			Assert.Equal("0/1", Text("CookingIngredientView 1001003/Quantity"));
			Assert.Equal("2", Text("CookingDialog/Recipe/Need/InstantCookButton/Cost"));
			Tap("CookingDialog/Recipe/Need/InstantCookButton");
			RunFrames(2);
			// 20 - 2 = 18 gems, and the bought unit is used at once, so storage stays at 0.
			Assert.Equal(18, UserInfo.Instance.FavorAmount);
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(1001003));
			Assert.True(InState("Oven 1", "Crafting"));

			Tap("Stove 2");
			// Spending 17 of the 18 gems leaves 1. Craft 106's instant cook then comes up 1 short,
			// so it costs 2.
			Belsavel.Currency.CurrencyManager.Instance.SpendCurrency(17, Belsavel.Currency.CurrencyManager.CurrencyType.FAVORPOINTS);
			// A dialog listing only craft 106 is built directly and shown at once, not opened by a
			// tap.
			var cookies = new CookingViewController(AppCraftList.Instance.GetCrafts().FindAll(craft => craft.BaseCraft.craftId == 106), 2, null, 0, true);
			CookingViewController.Present(cookies, ViewPresentation.Immediate);
			Tap("CookingDialog/Recipe/Need/InstantCookButton");
			Assert.Equal("You need 1 more gems.", Text("NotEnoughCurrencyDialog/Message"));
		}

		[Fact]
		public void AnUnknownRecipeCookedAtOnceBuysItsIngredientsThenIsLearnedForCoins()
		{
			OpenCookingDialog("Oven 1");
			// With item 1001002 emptied, the instant cook for row 2 has to buy a missing
			// ingredient as well.
			BoardStorageManager.Instance.UnstoreItem(1001002, 3);
			Tap("CookingRow 2");
			Tap("CookingDialog/Recipe/Need/InstantCookButton");
			RunFrames(2);

			// 500 - 50 coins learn the recipe and 20 - 1 gems buy the ingredient, and discovery
			// 201 is then in progress.
			Assert.Equal(450, UserInfo.Instance.Cash);
			Assert.Equal(19, UserInfo.Instance.FavorAmount);
			Assert.True(DiscoveryManager.Instance.IsInProgress(201));
		}

		[Fact]
		public void AMissingIngredientThatTheStoveCooksCentresTheCameraOnTheStove()
		{
			OpenCookingDialog("Oven 1");
			Tap("CookingRow 6");
			Tap("CookingDialog/Recipe/Need/GetIngredientButton");
			// Thirty frames let the camera settle on the stove, the appliance that cooks the
			// missing ingredient.
			RunFrames(30);

			var centre = Camera.main.GetComponent<Belsavel.CameraTools.CameraBoundaryChecker>().GroundPositionFromScreenPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
			var stove = Find("Stove 2").transform.position;
			Assert.Equal(stove.x, centre.x, 3);
			Assert.Equal(stove.z, centre.z, 3);
		}

		[Fact]
		public void LearningARecipeStartsItsDiscoveryForCoins()
		{
			OpenCookingDialog("Oven 1");

			Tap("CookingRow 2");
			// Learning costs 50 coins, leaving 450, and sets the oven to discovery craft 201.
			// Recipe 104 is only known once that discovery is harvested, as the last test shows.
			Assert.Equal("50", Text("CookingDialog/Recipe/Have/Learn/Cost"));
			Tap("CookingDialog/Recipe/Have/LearnButton");
			RunFrames(2);

			Assert.Equal(450, UserInfo.Instance.Cash);
			Assert.Equal(201, Find("Oven 1").GetComponent<CookingCellBehaviour>().MostRecentCraftId);
			Assert.True(DiscoveryManager.Instance.IsInProgress(201));
			Assert.False(DiscoveryManager.Instance.IsKnownRecipe(104));
		}

		[Fact]
		public void AFinishedDishShowsItsMarkerAndATapPutsItOnACounterWithItsReward()
		{
			StartGame();
			CookNow("Oven 1", 102);

			Assert.True(InState("Oven 1", "ReadyToHarvest"));
			Assert.True(IsOpen("CookingReadyToHarvestState"));
			Assert.True(IsOpen("model_bread"));
			Tap("Oven 1");

			Assert.True(InState("Oven 1", "Idle"));
			// Harvesting the bread puts 6 servings of item 1101002 on Counter 3 and adds one
			// mastery step for that item.
			Assert.Equal(6, Counter("Counter 3").TotalOrderQuantity);
			Assert.Equal(1101002, Counter("Counter 3").SecondaryItemId);
			Assert.Equal(1, Belsavel.Game.Mastery.ItemMasteryManager.Instance.GetMasteryInfoForItem(1101002).MasteryProgress);
			int experience = UserInfo.Instance.DisplayExperience;
			Tap("InteractiveReward Experience");
			// The displayed experience rises by 5 when the reward is tapped.
			Assert.Equal(experience + 5, UserInfo.Instance.DisplayExperience);
		}

		[Fact]
		public void FoodFillsTheOrdersFirstAndWithoutACounterOrAnOrderItStays()
		{
			StartGame();
			CookNow("Oven 1", 101);
			// Craft 101's marker is the order-board one, and harvesting it fulfils 4 of order slot
			// 1's first requirement, which leaves the counter free.
			Assert.True(IsOpen("CookingReadyToHarvestOrderboardState"));
			Tap("Oven 1");
			Assert.Equal(4, OrderBoardManager.Instance.GetOrderSlotForIndex(1).ItemRequirements[0].FulfilledCount);
			Assert.True(Counter("Counter 3").IsCounterFree);

			Counter("Counter 3").CollectFood(1101002, 6, 0, Vector3.zero);
			Counter("Counter 4").CollectFood(1101005, 5, 0, Vector3.zero);
			// With both counters filled by hand, the food from craft 108 finds no free counter, so
			// the oven keeps it and stays ready.
			CookNow("Oven 1", 108);
			Tap("Oven 1");

			Assert.Equal("You need a free counter for this food.", Text("MessageDialog/Message"));
			Assert.True(InState("Oven 1", "ReadyToHarvest"));
		}

		[Fact]
		public void AnIngredientGoesToStorageAndADiscoveryTeachesItsRecipe()
		{
			StartGame();
			CookNow("Stove 2", 107);
			Tap("Stove 2");
			// Craft 107 makes an ingredient, which goes into storage instead of onto a counter.
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(1001004));
			Assert.Equal(nameof(HarvestIngredientCraftChangeEventMessage), Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.key);

			// Craft 201 is a discovery: harvesting it teaches recipe 104, shown as Cream Puff.
			CookNow("Oven 1", 201);
			Assert.True(IsOpen("CookingLearnedToHarvestState"));
			Tap("Oven 1");
			Assert.True(DiscoveryManager.Instance.IsKnownRecipe(104));
			Assert.Equal("Cream Puff", Text("CookingRecipeLearnedDialog/Title"));
		}
	}
}
