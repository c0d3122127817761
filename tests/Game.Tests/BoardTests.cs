/*
 * Board tests start the game from its board data, let frames run, and check through the static
 * Cell lookups, the board manager, the waypoint manager and the camera how the board is laid out
 * and how it reacts. Each test calls StartGame first, and most run a frame or two before reading
 * cells. Camera checks read the ground point under a screen position after the camera action has
 * had frames to finish. Frame counts are written as seconds times 30.
 */
using System.Linq;
using Belsavel.Actions;
using Belsavel.CameraTools;
using Belsavel.CellBoard;
using Belsavel.CellBoard.NPCs;
using Belsavel.Core;
using Belsavel.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BoardTests : Scene
	{
		[Fact]
		public void TheBoardIsBuiltFromTheUsersBoardData()
		{
			StartGame();
			RunFrames(2);

			var oven = Cell.GetCellWithCellId(1);
			Assert.Equal("Oven 1", oven.name);
			Assert.Equal(new Vector3(1f, 0f, 1f), oven.transform.position);
			Assert.Equal("model_oven", oven.item.LoadedItem.name);
			Assert.Equal(2, Cell.GetCellsWithCategory(30, CategoryType.AllTypes).Count());
			// The grocer's centre lands on half units, (3.5, 6.5), while the oven stands on whole
			// units, (1, 1).
			Assert.Equal(new Vector3(3.5f, 0f, 6.5f), Cell.GetCellWithItemId(6010000).transform.position);
			Assert.Equal(2, SharedBoard.Instance.GetCellsWithItemId(3001001).Length);
			// 14 counts every registered cell, including the counter, storage and door cells that
			// other tests reach by id.
			Assert.Equal(14, CellRegistry.Instance.Cells.Count());
		}

		[Fact]
		public void FreeSlotsAroundACellLeaveOutTheCellsBesideItAndTheBoardsEdge()
		{
			StartGame();

			var counter = Cell.GetCellWithCellId(3);
			var free = counter.GetFreeAdjacentPositions();

			// Sorting by x and then z makes the check independent of the order in which the method
			// returns the counter's three free slots.
			Assert.Equal(new[] { new Vector3(0f, 0f, 4f), new Vector3(1f, 0f, 3f), new Vector3(1f, 0f, 5f) }, free.OrderBy(p => p.x).ThenBy(p => p.z));
			// No slot offered around cell 13 may fall below zero on x or z, past the board's lower
			// edge.
			Assert.DoesNotContain(Cell.GetCellWithCellId(13).GetFreeAdjacentPositions(), p => p.x < 0 || p.z < 0);
			// A negative result means that cell 2 is nearer the board's centre than cell 13.
			Assert.True(Cell.CompareCellsByDistanceToBoardCenter(Cell.GetCellWithCellId(2), Cell.GetCellWithCellId(13)) < 0);
		}

		[Fact]
		public void ATapSelectsTheCellAndRunsItsSelectionAction()
		{
			StartGame();
			RunFrames(2);
			var grocer = Cell.GetCellWithItemId(6010000);
			// The test gives the grocer a selection action that centres the camera on the grocer's
			// own transform, so the tap both selects the cell and runs that action.
			grocer.gameObject.AddComponent<PerformActionOnSelectedBehaviour>().Action = new GameActionCenterCameraOnTransform(grocer.transform);

			Tap("Grocer 10");
			// Ten frames give the camera time to finish its move and return to Idle, which the
			// last assertion checks.
			RunFrames(10);

			var camera = Camera.main;
			// The ground point under the middle of the screen is where the camera is centred, and
			// it must match the grocer's (3.5, 6.5) to three decimal places.
			var centre = camera.GetComponent<CameraBoundaryChecker>().GroundPositionFromScreenPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
			Assert.Equal(3.5f, centre.x, 3);
			Assert.Equal(6.5f, centre.z, 3);
			Assert.Equal(CameraStateBehaviour.CameraState.Idle, camera.GetComponent<CameraController>().GetCurrentState().StateID);
		}

		[Fact]
		public void AnApplianceIsCentredAndPointedAtForAWhileOrShownInTheShopWhenNoneStands()
		{
			StartGame();
			RunFrames(1);
			// Item 1001004 leads to Stove 2 on the board, which gets a downward arrow and a pulse
			// for 2 seconds.
			new GameActionCenterAndHighlightAssociatedAppliance(1001004, 2f).Execute();
			Assert.True(Find("Stove 2/HighlightArrow Down") != null && Find("Stove 2").GetComponent<CellPulseEffect>() != null);
			// Three seconds outlast the 2-second highlight, so the arrow is closed by then while
			// the camera stays centred on the stove.
			RunFrames(30 * 3);
			Assert.False(IsOpen("HighlightArrow Down"));
			var stove = Cell.GetCellWithCellId(2);
			Assert.Equal(stove.transform.position.x, Camera.main.GetComponent<CameraBoundaryChecker>().GroundPositionFromScreenPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f)).x, 3);

			// Item 2001003 has no appliance standing on the board, so the shop opens at its
			// category instead, with an arrow on the item.
			new GameActionCenterAndHighlightAssociatedAppliance(2001003, 2f).Execute();
			RunFrames(1);
			Assert.True(Find("ShopCategoryCell 1/Selected") != null && Find("ShopItemCell 5/Arrow") != null);
			Tap("ShopSlider/CloseButton");
		}

		[Fact]
		public void CenteringOnAScreenPointBringsTheObjectUnderThatPoint()
		{
			StartGame();
			var storage = Cell.GetCellWithCellId(12).transform;

			// The action is given (300, 200), but the check below reads the ground at (300,
			// Screen.height - 200), so the two y values are counted from opposite edges of the
			// screen.
			new GameActionCenterCameraOnTransformOnScreenPoint(storage, new Vector2(300f, 200f)).Execute();
			RunFrames(10);

			var seen = Camera.main.GetComponent<CameraBoundaryChecker>().GroundPositionFromScreenPoint(new Vector2(300f, Screen.height - 200f));
			Assert.Equal(storage.position.x, seen.x, 3);
			Assert.Equal(storage.position.z, seen.z, 3);
		}

		[Fact]
		public void TheDoorMakesItsWaypointsAndTheCustomersSpawnPointOutside()
		{
			StartGame();
			RunFrames(2);

			var entry = NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.DoorEntry);
			var exit = NPCWaypointManager.GetAnyWaypointOfType(NPCWaypointType.DoorExit);
			Assert.Equal(10f, entry.transform.position.x, 3);
			Assert.Equal(8.5f, exit.transform.position.x, 3);
			// Slot (10, 4) is off the board, so the entry waypoint at x 10, and with it the
			// customers' spawn point, lies outside.
			Assert.False(BoardManager.Instance.IsOnBoard(10, 4));
			Assert.Equal(entry.transform.position, Find("CustomerSpawnPoint").transform.position);
			// Once the board is loaded, cell 9 carries no PrefabLoader.
			Assert.Null(Cell.GetCellWithCellId(9).GetComponent<PrefabLoader>());
			// A door whose prefab brings no animator gets one.
			Assert.NotNull(new GameObject("Plain Door").AddComponent<Door>().GetComponent<Animator>());
		}

		[Fact]
		public void AnAppliancesWaypointIsClosedWhileACellStandsOnIt()
		{
			StartGame();
			RunFrames(1);
			var waypoint = Find("Oven 1/ApplianceWaypoint").GetComponent<NPCWaypoint>();
			var slot = BoardManager.Instance.SlotAt(waypoint.transform.position);
			// A cell with id 30 and item 4501001 is placed on the board slot under the oven's
			// appliance waypoint.
			BoardManager.Instance.AddCell(new AppCellInfoMessage { baseCell = new CellMessage { cellId = 30, itemId = 4501001, x = slot.x, y = slot.y } });
			RunFrames(1);

			// The covered oven waypoint drops out of the open appliance waypoints, while the
			// stove's waypoint, which nothing covers, stays in.
			Assert.DoesNotContain(waypoint, NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Appliance));
			Assert.Contains(Find("Stove 2/ApplianceWaypoint").GetComponent<NPCWaypoint>(), NPCWaypointManager.GetWaypointsOfType(NPCWaypointType.Appliance));
		}

		[Fact]
		public void TheBakerStartsBesideAnApplianceWorksAtTheCookingOneAndMovesOffAPlacedCell()
		{
			StartGame();
			// The baker only appears after some frames, so the test steps one frame at a time
			// until it exists.
			while (Object.FindObjectOfType<Baker>() == null)
			{
				RunFrames(1);
			}
			var baker = Object.FindObjectOfType<Baker>();
			var appliances = Cell.GetCellsWithCategory(20, CategoryType.AllTypes).ToList();
			// The baker starts on one of the free slots around some category-20 cell.
			Assert.Contains(appliances, appliance => appliance.GetFreeAdjacentPositions().Contains(baker.transform.position));

			Find("Stove 2").GetComponent<CookingCellBehaviour>().StartCraft(103);
			var animator = baker.GetComponent<Animator>();
			// The test waits up to 30 seconds, checking once a second, for the baker to be in the
			// Work state at a waypoint under cell 2. The loop stops early once both hold.
			for (int second = 0; second < 30 && !(animator.GetCurrentAnimatorStateInfo(0).IsName("Work") && baker.CurrentWaypoint.transform.parent == Cell.GetCellWithCellId(2).transform); second++)
			{
				RunFrames(30);
			}
			Assert.Same(Cell.GetCellWithCellId(2).transform, baker.CurrentWaypoint.transform.parent);
			Assert.Equal(1, animator.GetInteger("ApplianceAnimation"));

			var slot = BoardManager.Instance.SlotAt(baker.transform.position);
			// A cell placed on the baker's own slot makes the baker move to another slot.
			BoardManager.Instance.AddCell(new AppCellInfoMessage { baseCell = new CellMessage { cellId = 30, itemId = 4001001, x = slot.x, y = slot.y } });
			Assert.NotEqual(slot, BoardManager.Instance.SlotAt(baker.transform.position));

			// A baker taken off the board hears no more of it.
			var position = baker.transform.position;
			// Once the baker is destroyed, a cell placed on its old slot leaves its transform
			// where it was.
			Object.Destroy(baker.gameObject);
			RunFrames(1);
			slot = BoardManager.Instance.SlotAt(position);
			BoardManager.Instance.AddCell(new AppCellInfoMessage { baseCell = new CellMessage { cellId = 31, itemId = 4001001, x = slot.x, y = slot.y } });
			Assert.Equal(position, baker.transform.position);
		}
	}
}
