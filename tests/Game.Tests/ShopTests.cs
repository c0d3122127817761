/*
 * Drives the shop through the scene helpers: each test starts a game, opens the shop slider, and
 * taps category and item cells by object path. It then checks the resulting game mode, the user's
 * coins and gems, and the change events the server recorded. Placement results are read back by
 * deserializing the newest CellChangeEvent's data into a place or move message, so each check
 * relies on that event being the last one recorded. Static flags and event handlers set during a
 * test are restored in finally blocks, so a failing assert cannot carry them into later tests.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.GameModes;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shop's categories: Featured (potted plant for 40 coins, flower box for 5 gems, table),
	/// Furniture, Decor (plant, flower box, and the fountain, locked until level 6, one of which the
	/// user keeps in storage), Walls & Floors
	/// (brick wall for 10 coins a tile, checker floor for a gem a tile, wall clock for 30 coins). The user has 500 coins and
	/// 20 gems; the board's cells are numbered up to 14, its wall stands behind row 7.
	/// </summary>
	public class ShopTests : Scene
	{
		/// <summary>
		/// Collects the text of every active label named Name whose parent has a ShopItemCell, so
		/// Name labels on category or currency cells are left out; the order is the order in which
		/// ActiveComponents returns them.
		/// </summary>
		private static string[] ItemNames()
		{
			return PlayerLoop.ActiveComponents<FontController>().Where(label => label.name == "Name" && label.transform.parent.GetComponent<ShopItemCell>() != null).Select(label => label.text).ToArray();
		}

		/// <summary>
		/// Lets one frame run after StartGame before presenting, then one more so the shop's cells
		/// exist before any tap; the tests expect the shop to open in BoardDesignMode.
		/// </summary>
		private void OpenShop()
		{
			StartGame();
			RunFrames(1);
			ShopViewController.Present(new ShopViewController(), ViewPresentation.Immediate);
			RunFrames(1);
		}

		[Fact]
		public void TheShopShowsACategorysItemsByTheStoreRuleAndCountsTheNewOnes()
		{
			OpenShop();
			Assert.True(GameMode.IsActive<BoardDesignMode>());
			// The Featured badge reads 3, one for each of its three entries.
			Assert.Equal("3", Text("ShopCategoryCell 0/NewCount"));

			Tap("ShopCategoryCell 2");
			Assert.Equal(new[] { "Potted Plant", "Flower Box", "Fountain" }, ItemNames());
			// The fountain is listed, with its level note, despite the lock because one is kept in
			// storage; unstoring 4501003 below drops it from the list.
			Assert.Equal("Unlocks at level 6", Text("ShopItemCell 2/Locked"));
			BoardStorageManager.Instance.UnstoreItem(4501003, 1);
			Tap("ShopCategoryCell 2");
			Assert.Equal(new[] { "Potted Plant", "Flower Box" }, ItemNames());
			// With the stored item gone, only the two items still listed count as new.
			Assert.Equal("2", Text("ShopCategoryCell 2/NewCount"));

			Tap("ShopCategoryCell 1");
			// Leaving category 2 removes its badge label altogether rather than showing zero.
			Assert.DoesNotContain(PlayerLoop.ActiveComponents<FontController>(), label => label.name == "NewCount" && label.transform.parent.name == "ShopCategoryCell 2");
			Tap("ShopSlider/CloseButton");
			Assert.True(GameMode.IsActive<LocalBoardMode>());
		}

		[Fact]
		public void AnItemFromTheShopIsPutBackOrBoughtWhereItStands()
		{
			OpenShop();
			// Tapping a Featured item spawns it as a new cell with id 15, one past the board's
			// highest (14); the spot is valid, but the cell is not yet in the world.
			Tap("ShopItemCell 0");
			Assert.True(GameMode.IsActive<EditableItemEditMode>());
			var plant = Cell.GetCellWithCellId(15);
			Assert.True(plant.IsItemPlacementValid() && !plant.IsPlacedInWorld());
			// Cancel removes the spawned cell after a frame and returns to design mode without
			// charging anything.
			Tap("ItemMoveView/CancelButton");
			RunFrames(1);
			Assert.True(plant.IsItemRemoved());
			Assert.True(GameMode.IsActive<BoardDesignMode>());

			Tap("ShopItemCell 0");
			Tap("ItemMoveView/BuyButton");
			RunFrames(1);
			// 500 coins less the plant's 40.
			Assert.Equal(460, UserInfo.Instance.Cash);
			Assert.True(Cell.GetCellWithCellId(15).IsPlacedInWorld());
			Assert.Equal("40", Text("FloatingTextPurchased/Text"));
			var placed = new PlaceCellChangeEventMessage();
			placed.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
			// The plant was bought from the shop, so fromStorage is false.
			Assert.Equal((4501001, false), (placed.itemId, placed.fromStorage));
			Assert.True(GameMode.IsActive<BoardDesignMode>());

			// The fountain is held in storage, so buying it places the stored copy: the place
			// event has fromStorage true, coins stay at 460, and the storage count drops from one
			// to zero.
			Tap("ShopCategoryCell 2");
			Tap("ShopItemCell 2");
			Tap("ItemMoveView/BuyButton");
			RunFrames(1);
			placed.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
			Assert.Equal((4501003, true), (placed.itemId, placed.fromStorage));
			Assert.Equal((460, 0), (UserInfo.Instance.Cash, BoardStorageManager.Instance.GetNumberInStorage(4501003)));
			// While the shop is open, the placed plant's collider is disabled; closing the shop
			// turns it back on.
			Assert.False(Find("Potted Plant 15").GetComponent<Collider>().enabled);
			Tap("ShopSlider/CloseButton");
			Assert.True(Find("Potted Plant 15").GetComponent<Collider>().enabled);
		}

		[Fact]
		public void WithoutItsCurrencyAnItemIsNotBoughtAndBoughtCoinsBuyIt()
		{
			OpenShop();
			// All 20 gems are spent, so the flower box's 5-gem price leaves the user 5 short,
			// which is the number the dialog reports.
			CurrencyManager.Instance.SpendCurrency(20, CurrencyManager.CurrencyType.FAVORPOINTS);
			Tap("ShopItemCell 1");
			Tap("ItemMoveView/BuyButton");
			Assert.Equal("You need 5 more gems.", Text("NotEnoughCurrencyDialog/Message"));
			Tap("NotEnoughCurrencyDialog/CloseButton");
			// Rotation still works after the refused buy; at rotation 1 every footprint slot
			// shares one x.
			Tap("ItemMoveView/RotateButton");
			Assert.Equal(1, Cell.GetCellWithCellId(15).CellInfo.BaseCell.rotation);
			Assert.Single(Cell.GetCellWithCellId(15).Footprint.Select(slot => slot.x).Distinct());
			Tap("ItemMoveView/CancelButton");

			// 500 - 470 leaves 30 coins, under the plant's 40, so the coin dialog opens instead of
			// the gem one.
			CurrencyManager.Instance.SpendCurrency(470, CurrencyManager.CurrencyType.CASH);
			Tap("ShopItemCell 0");
			Tap("ItemMoveView/BuyButton");
			Assert.Equal("Need coins?", Text("NotEnoughCurrencyDialog/Header"));
			// PaysInTests makes the store complete the purchase; finally clears it so later tests
			// keep a store that takes no payment.
			AppStore.Store.PaysInTests = true;
			try
			{
				Tap("CurrencyShopGemCell 0/BuyButton");
			}
			finally
			{
				AppStore.Store.PaysInTests = false;
			}
			RunFrames(1);
			// The buy carries on after the coin purchase: the 990 is counted after the plant's 40
			// is taken, and the plant ends up placed in the world.
			Assert.Equal(990, UserInfo.Instance.Cash);
			Assert.Contains(Cell.GetCellWithItemId(4501001), CellRegistry.Instance.Cells.Where(cell => cell.IsPlacedInWorld()));
			Tap("ShopSlider/CloseButton");
		}

		[Fact]
		public void ABoardItemIsLiftedByAHoldAndKeptWhereItIsDropped()
		{
			StartGame();
			RunFrames(1);
			var table = Find("Table 5");
			// A press let go in the frame that its hold starts leaves no lift arrow behind.
			UnityEngine.EventSystems.Pointer.Down(table);
			while (!table.GetComponent<Belsavel.InputHandling.TappableObject>().IsHolding)
			{
				RunFrames(1);
			}
			UnityEngine.EventSystems.Pointer.Up(table);
			RunFrames(2);
			Assert.False(IsOpen("ItemHoldEditModeView"));

			// A full hold enters item edit mode and switches the shop slider's animator to its
			// Edit state.
			Hold(table);
			Assert.True(GameMode.IsActive<EditableItemEditMode>());
			Assert.True(Find("ShopSlider").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Edit"));

			// Dragging to the screen centre records a move event whose x and y must match the
			// table's new base cell, and the new spot must be valid.
			UnityEngine.EventSystems.Pointer.Drag(table, new Vector2(Screen.width / 2f, Screen.height / 2f));
			RunFrames(1);
			var moved = new MoveCellChangeEventMessage();
			moved.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
			Assert.Equal((moved.x, moved.y), (table.GetComponent<Cell>().CellInfo.BaseCell.x, table.GetComponent<Cell>().CellInfo.BaseCell.y));
			Assert.True(table.GetComponent<Cell>().IsItemPlacementValid());

			// Tapping another item moves the edit-mode subscription to it, and the table's handler
			// stops listening.
			Tap("Chair 6");
			Assert.True(Find("Chair 6").GetComponent<EditableItemEditModeHandler>().IsSubscribed);
			Assert.False(table.GetComponent<EditableItemEditModeHandler>().IsSubscribed);
			Tap("ShopSlider/CloseButton");
		}

		[Fact]
		public void TheWallAndTheFloorTakeTheItemPickedInTheShopTileByTile()
		{
			OpenShop();
			Tap("ShopCategoryCell 3");
			// The first Walls & Floors item is the brick wall, which switches to WallEditMode
			// rather than item edit mode.
			Tap("ShopItemCell 0");
			Assert.True(GameMode.IsActive<WallEditMode>());
			// A ground tap does nothing in wall mode, and the second tap on the same wall tile is
			// not charged again: 500 less one 10-coin tile leaves 490, with exactly one switch
			// event.
			Tap("Ground 4,4");
			Tap("Wall 2,8");
			Tap("Wall 2,8");
			RunFrames(1);
			Assert.Equal(490, UserInfo.Instance.Cash);
			var switched = Server.ChangeEvents.OfType<SwitchTileChangeEventMessage>().Single();
			Assert.Equal((5101002, 2, 8, true), (switched.itemId, switched.x, switched.y, switched.isWall));
			Assert.Equal(5101002, Find("Wall 2,8").GetComponent<WallBlock>().ItemId);

			// The checker floor switches to GroundEditMode; with all gems spent, the one-gem tile
			// is refused and the ground keeps item 5301001.
			Tap("ShopItemCell 1");
			Assert.True(GameMode.IsActive<GroundEditMode>());
			CurrencyManager.Instance.SpendCurrency(20, CurrencyManager.CurrencyType.FAVORPOINTS);
			Tap("Ground 4,4");
			Assert.Equal("You don't have enough gems.", Text("MessageDialog/Message"));
			Assert.Equal(5301001, Find("Ground 4,4").GetComponent<GroundBlock>().ItemId);
			// A new login builds the board again: the floor that was being edited goes, and its
			// camera mask with it.
			GameContextController.Instance.Login();
			RunFrames(1);
			Assert.True(Belsavel.CameraTools.CameraController.TakesTapsOnLayer(0));

			Tap("ShopSlider/CloseButton");
			Assert.True(GameMode.IsActive<LocalBoardMode>());
			// Closing the shop after the rebuild still leaves layer 0 taking taps.
			Assert.True(Belsavel.CameraTools.CameraController.TakesTapsOnLayer(0));
		}

		[Fact]
		public void AWallDecorationFromTheShopHangsOnAFreeWallTileAndIsBought()
		{
			OpenShop();
			IEditableItem hung = null;
			System.Action<IEditableItem> added = item => hung = item;
			// The handler is removed in finally so the static event keeps no closure over this
			// test.
			BoardWallFeature.OnWallDecoAddedToBoard += added;
			try
			{
				Tap("ShopCategoryCell 3");
				Tap("ShopItemCell 2");
				Assert.True(GameMode.IsActive<EditableItemEditMode>());
				// The clock cannot be rotated, so no rotate button is shown.
				Assert.False(IsOpen("RotateButton"));
				var clock = Cell.GetCellWithCellId(15);
				UnityEngine.EventSystems.Pointer.Drag(clock.gameObject, new Vector2(Screen.width / 2f, Screen.height / 2f));
				// The wall stands behind row 7, so the drag toward the centre snaps the clock onto
				// row 8.
				Assert.Equal(8, clock.CellInfo.BaseCell.y);
				Tap("ItemMoveView/BuyButton");
				RunFrames(1);
				// 500 less the clock's 30.
				Assert.Equal(470, UserInfo.Instance.Cash);
				// The static event passes back the same cell that was bought.
				Assert.Same(clock, hung);
				var placed = new PlaceCellChangeEventMessage();
				placed.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
				Assert.Equal((5201001, clock.CellInfo.BaseCell.x, 8), (placed.itemId, placed.x, placed.y));

				Tap("ShopItemCell 2");
				// A second clock gets id 16 and an x different from the first, so it starts on a
				// free wall tile.
				var second = Cell.GetCellWithCellId(16);
				Assert.True(second.IsItemPlacementValid());
				Assert.NotEqual(clock.CellInfo.BaseCell.x, second.CellInfo.BaseCell.x);
				// 470 - 450 leaves 20, under the clock's 30, so the buy is refused and the second
				// clock stays out of the world.
				CurrencyManager.Instance.SpendCurrency(450, CurrencyManager.CurrencyType.CASH);
				Tap("ItemMoveView/BuyButton");
				Assert.Equal("Need coins?", Text("NotEnoughCurrencyDialog/Header"));
				Assert.False(second.IsPlacedInWorld());
				Tap("NotEnoughCurrencyDialog/CloseButton");
				Tap("ItemMoveView/CancelButton");
				Tap("ShopSlider/CloseButton");

				// A placed clock is lifted by a hold, still without a rotate button; a drag to 60%
				// of the width moves it to (8, 8), on the same wall row.
				Hold(clock.gameObject);
				Assert.True(IsOpen("ItemMoveView"));
				Assert.False(IsOpen("RotateButton"));
				UnityEngine.EventSystems.Pointer.Drag(clock.gameObject, new Vector2(Screen.width * 0.6f, Screen.height / 2f));
				RunFrames(1);
				var moved = new MoveCellChangeEventMessage();
				moved.Deserialize(Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.data);
				Assert.Equal((8, 8), (moved.x, moved.y));
				Tap("ItemMoveView/CancelButton");
				Tap("ShopSlider/CloseButton");
			}
			finally
			{
				BoardWallFeature.OnWallDecoAddedToBoard -= added;
			}
		}
	}
}
