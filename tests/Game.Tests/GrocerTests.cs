/*
 * Drives the grocer and pantry cells by tapping their scene objects, then checks dialog labels,
 * the user's coins and gems, storage counts and the change events the server receives. Each test
 * starts the game and runs two frames so the board is built before any tap. Tap runs one frame
 * itself, so an extra RunFrames(1) appears only where a dialog or animator needs another frame.
 * InState and PantryInState read layer 0 of each cell's animator, and PartQuantity reads the
 * repair dialog's part counts by their position.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The grocer opens at level 4 (the user is at 3); building it takes 2 bricks and 100 coins. It
	/// sells strawberries; the built pantry (cell 14) sells flour at 4 coins and sugar at 6, 5 of each
	/// on its shelves, which restock 300 s after the first is taken. Its upgrade, the big pantry,
	/// takes 2 bricks (5 gems each) and 200 coins. The user has 500 coins and 20 gems; storage holds
	/// 8 of 20.
	/// </summary>
	public class GrocerTests : Scene
	{
		/// <summary>
		/// True when layer 0 of the grocer's animator is in the named state; Find throws unless
		/// exactly one active object's path ends in "Grocer 10".
		/// </summary>
		private static bool InState(string state)
		{
			return Find("Grocer 10").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void TheGrocerIsLockedThenBuiltFromItsPartsAndOpenedByATap()
		{
			StartGame();
			RunFrames(2);
			// At level 3 the grocer shows its locked state, and a tap only tells the level it
			// opens at.
			Assert.True(InState("Locked"));
			Assert.True(Find("Grocer 10/States/Locked").activeSelf);
			Tap("Grocer 10");
			Assert.Equal("Grocer unlocks at level 4.", Text("LockedDialog/Message"));
			Tap("LockedDialog/CloseButton");

			// Reloading the user at level 4, with the same 500 coins and 20 gems, moves the grocer
			// to construction after two frames.
			UserInfo.Instance.Load(new UserInfoMessage { level = 4, cash = 500, favorPoints = 20 });
			RunFrames(2);
			Assert.True(InState("UnderConstruction"));
			Tap("Grocer 10");
			RunFrames(1);
			Assert.Equal("0/2", PartQuantity(0));
			// With no parts in storage the repair button does nothing: the dialog stays open and
			// the state is unchanged.
			Tap("GrocerRepairDialog/RepairButton");
			Assert.True(IsOpen("GrocerRepairDialog"));
			Assert.True(InState("UnderConstruction"));

			// Two parts meet the 0/2 need, so the repair takes them and 100 coins, 500 leaving
			// 400, and the grocer then waits for a tap.
			BoardStorageManager.Instance.StoreBoardItem(9100001, 2, false);
			Tap("GrocerRepairDialog/RepairButton");
			RunFrames(1);
			Assert.False(IsOpen("GrocerRepairDialog"));
			Assert.True(InState("NeedsClick"));
			Assert.Equal(400, UserInfo.Instance.Cash);
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(9100001));

			// Tapping the built grocer sends one TapOnConstructedCellChangeEventMessage for item
			// 6010000, and the next tap opens its shop with a full shelf.
			Tap("Grocer 10");
			RunFrames(1);
			Assert.True(InState("Stocked"));
			Assert.Equal(6010000, Server.ChangeEvents.OfType<TapOnConstructedCellChangeEventMessage>().Single().itemId);
			Tap("Grocer 10");
			Assert.Equal("Grocer", Text("GrocerDialog/Header"));
			Assert.Equal("5/5", Text("GrocerItem 0/Stock"));
		}

		/// <summary>
		/// Same check as InState, but on the pantry's animator.
		/// </summary>
		private static bool PantryInState(string state)
		{
			return Find("Pantry 14").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void BuyingAtThePantryTakesFromItsShelfUntilItRestocks()
		{
			StartGame();
			RunFrames(2);
			// The built pantry's shop opens at once, and its storage label reads 9 of 20 before
			// anything is bought.
			Tap("Pantry 14");
			Assert.Equal("9/20", Text("GrocerDialog/Storage"));
			// One item 0 at 4 coins takes cash from 500 to 496, the shelf from 5/5 to 4/5 and
			// storage from 9 to 10, and the last cell change event sent is the purchase.
			Tap("GrocerItem 0/BuyButton");
			RunFrames(1);
			Assert.Equal("4/5", Text("GrocerItem 0/Stock"));
			Assert.Equal("10/20", Text("GrocerDialog/Storage"));
			Assert.Equal(496, UserInfo.Instance.Cash);
			Assert.Equal(4, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			Assert.Equal(nameof(PurchaseGrocerItemChangeEventMessage), Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.key);
			// Taking the first item starts the restock timer, which the pantry shows with its
			// Restocking state.
			Assert.True(PantryInState("Restocking"));
			Assert.True(Find("Pantry 14/States/Restocking").activeSelf);

			// 9300 frames at 30 a second are 310 s, past the 300 s restock, so the shelf is full
			// again when the dialog is reopened.
			RunFrames(30 * 310);
			Assert.True(PantryInState("Stocked"));
			Tap("GrocerDialog/CloseButton");
			Tap("Pantry 14");
			Assert.Equal("5/5", Text("GrocerItem 0/Stock"));
		}

		[Fact]
		public void ThePantryRefusesAPurchaseWithoutRoomOrCoinsAndAnEmptyShelfShowsItsRestockTime()
		{
			StartGame();
			RunFrames(2);
			Tap("Pantry 14");
			// Five buys empty item 1's shelf, and the label then counts down from the 300 s
			// restock: 5m, or 4m 59s if a second has passed.
			for (int i = 0; i < 5; i++)
			{
				Tap("GrocerItem 1/BuyButton");
			}
			Assert.Matches("^Restocks in (5m|4m 59s)$", Text("GrocerItem 1/Stock"));
			// A sixth buy on the empty shelf is refused, so storage keeps only the five bought.
			Tap("GrocerItem 1/BuyButton");
			Assert.Equal(5, BoardStorageManager.Instance.GetNumberInStorage(1001003));

			// Five buys at 6 coins leave 470; spending 468 leaves 2, less than item 0's price of
			// 4.
			Belsavel.Currency.CurrencyManager.Instance.SpendCurrency(468, Belsavel.Currency.CurrencyManager.CurrencyType.CASH);
			Tap("GrocerItem 0/BuyButton");
			Assert.Equal("You don't have enough coins.", Text("MessageDialog/Message"));
			Tap("MessageDialog/ContinueButton");

			// Restoring 500 coins and storing seven parts leaves no room, so the buy opens the
			// storage-full slider before any stock or coins move.
			UserInfo.Instance.Load(new UserInfoMessage { level = 3, cash = 500 });
			BoardStorageManager.Instance.StoreBoardItem(9100001, 7, false);
			Tap("GrocerItem 0/BuyButton");
			Assert.True(IsOpen("StorageFullSlider"));
			Assert.Equal("5/5", Text("GrocerItem 0/Stock"));
			Assert.Equal(500, UserInfo.Instance.Cash);
		}

		[Fact]
		public void TheUpgradeBuysTheShortPartsWithGemsAndTheBiggerShelvesKeepTheirStock()
		{
			StartGame();
			RunFrames(2);
			Tap("Pantry 14");
			// One item is bought first so that 4 are on the shelf, which lets the test check the
			// upgrade keeps them.
			Tap("GrocerItem 0/BuyButton");
			Tap("GrocerDialog/Upgrade");
			// The upgraded shelf holds 10, and buying both missing parts costs 2 × 5 = 10 gems.
			Assert.Equal("10", Text("GrocerUpgradeDialog/UpgradeStock"));
			Assert.Equal("10", Text("GrocerUpgradeDialog/BuyAll/Cost"));
			// Buy all pays the 10 gems (20 to 10) and the 200 coins (496 to 296) in one step and
			// closes the dialog; the upgrade event records the new item 6011001 and the gem cost.
			Tap("GrocerUpgradeDialog/BuyAll");
			RunFrames(1);
			Assert.False(IsOpen("GrocerUpgradeDialog"));
			Assert.Equal(10, UserInfo.Instance.FavorAmount);
			Assert.Equal(296, UserInfo.Instance.Cash);
			var upgrade = new UpgradeGrocerChangeEventMessage();
			upgrade.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
			Assert.Equal((6011001, 10), (upgrade.upgradeItemId, upgrade.favorCost));
			// The shop now shows the big pantry, with the same 4 items on a shelf of 10 and no
			// further upgrade.
			Assert.Equal("Big Pantry", Text("GrocerDialog/Header"));
			Assert.Equal("4/10", Text("GrocerItem 0/Stock"));
			Assert.False(IsOpen("Upgrade"));
		}

		[Fact]
		public void WithoutTheGemsForItsPartsTheUpgradeShowsTheGemOffer()
		{
			StartGame();
			RunFrames(2);
			// Spending 15 of the 20 gems leaves 5 against the 10 the parts cost, so the offer asks
			// for 5 more and the pantry keeps item 6011000.
			Belsavel.Currency.CurrencyManager.Instance.SpendCurrency(15, Belsavel.Currency.CurrencyManager.CurrencyType.FAVORPOINTS);
			Tap("Pantry 14");
			Tap("GrocerDialog/Upgrade");
			Tap("GrocerUpgradeDialog/BuyAll");
			Assert.Equal("You need 5 more gems.", Text("NotEnoughCurrencyDialog/Message"));
			Assert.Equal(6011000, Find("Pantry 14").GetComponent<AppCell>().ItemId);
			Tap("NotEnoughCurrencyDialog/CloseButton");
			Tap("GrocerUpgradeDialog/CloseButton");

			// With both parts stored no gems are needed, and the upgrade button takes only the 200
			// coins, 500 leaving 300.
			BoardStorageManager.Instance.StoreBoardItem(9100001, 2, false);
			Tap("GrocerDialog/Upgrade");
			Tap("GrocerUpgradeDialog/UpgradeButton");
			Assert.Equal((6011001, 300), (Find("Pantry 14").GetComponent<AppCell>().ItemId, UserInfo.Instance.Cash));
		}

		[Fact]
		public void TheQuestActionOpensABuiltGrocerWithItsUpgradePointedAt()
		{
			StartGame();
			RunFrames(2);
			// Perform takes the command name followed by an item id, and returns false with no id
			// or with 4001001.
			var action = new AppHighlightGrocerUpgradeQuestAction();
			Assert.False(action.Perform(new[] { action.GetCommand() }));
			Assert.False(action.Perform(new[] { action.GetCommand(), "4001001" }));
			// The unbuilt grocer's id is accepted but opens no dialog, while the built pantry's id
			// opens its shop with the upgrade button highlighted.
			Assert.True(action.Perform(new[] { action.GetCommand(), "6010000" }));
			RunFrames(1);
			Assert.False(IsOpen("GrocerDialog"));
			Assert.True(action.Perform(new[] { action.GetCommand(), "6011000" }));
			RunFrames(1);
			Assert.True(Find("GrocerDialog/Upgrade/Highlight").activeSelf);
		}

		[Fact]
		public void AMissingIngredientIsFoundAtTheGrocerThatSellsItOnceThatGrocerIsBuilt()
		{
			StartGame();
			RunFrames(2);
			// The cooking view is shown for crafts 106 and 107 with a fourth argument of 0, and
			// its get-ingredient button closes it and opens the pantry with sugar first.
			var oven = AppCraftList.Instance.GetCrafts().FindAll(craft => craft.BaseCraft.craftId == 106 || craft.BaseCraft.craftId == 107);
			CookingViewController.Present(new CookingViewController(oven, 1, null, 0, true), ViewPresentation.Immediate);
			RunFrames(1);
			Tap("CookingDialog/Recipe/Need/GetIngredientButton");
			Assert.False(IsOpen("CookingDialog"));
			Assert.Equal("Pantry", Text("GrocerDialog/Header"));
			Assert.Equal("icon_sugar.png", Find("GrocerItem 0").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Tap("GrocerDialog/CloseButton");

			// After five of item 1001001 leave storage and the view is shown with 1, the button
			// answers with a message to repair the grocer instead of opening a shop.
			BoardStorageManager.Instance.UnstoreItem(1001001, 5);
			CookingViewController.Present(new CookingViewController(oven, 1, null, 1, true), ViewPresentation.Immediate);
			RunFrames(1);
			Tap("CookingDialog/Recipe/Need/GetIngredientButton");
			Assert.Equal("Repair the grocer to get ingredients.", Text("MessageDialog/Message"));
		}

		[Fact]
		public void ExperienceThatReachesTheNextLevelRaisesItOpensTheGrocerAndTellsWhatItUnlocks()
		{
			StartGame();
			RunFrames(2);
			// From 120 of 125, four points keep the level at 3; one more reaches 125 and level 4,
			// which puts the grocer under construction.
			UserInfo.Instance.AddExperience(4);
			Assert.Equal(3, UserInfo.Instance.Level);
			UserInfo.Instance.AddExperience(1);
			RunFrames(2);
			Assert.Equal(4, UserInfo.Instance.Level);
			Assert.True(InState("UnderConstruction"));

			// The level-up dialog comes only after the start's dialogs, which are closed here one
			// by one.
			Tap("QuestIntroDialog/CloseButton");
			Tap("QuestDialog/CloseButton");
			Tap("MandatoryNoticeDialog/Button");
			Tap("ValuePackDialog/CloseButton");
			Tap("DynamicItemNoticeDialog/Button");
			Assert.Equal(new[] { "4", "Grocer" }, new[] { Text("LevelUpDialog/Level"), Text("LevelUpDialog/Unlocked") });
		}

		/// <summary>
		/// The part cells share their prefab's name, so they are told apart by their order.
		/// </summary>
		private static string PartQuantity(int index)
		{
			// Takes the index-th label named Quantity whose grandparent is a PartsNeededItem, in
			// the order ActiveComponents returns them; ElementAt throws when there are fewer.
			return PlayerLoop.ActiveComponents<FontController>().Where(label => label.gameObject.name == "Quantity" && label.transform.parent.parent.name == "PartsNeededItem").ElementAt(index).text;
		}
	}
}
