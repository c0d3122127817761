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
	/// The grocer opens at level 4 (the user is at 3); building it takes 2 bricks and 100 coins.
	/// </summary>
	public class GrocerTests : Scene
	{
		private static string Text(string path)
		{
			return Find(path).GetComponent<FontController>().text;
		}

		private static bool InState(string state)
		{
			return Find("Grocer 10").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void TheGrocerIsLockedThenBuiltFromItsPartsAndOpenedByATap()
		{
			StartGame();
			RunFrames(2);
			Assert.True(InState("Locked"));
			Assert.True(Find("Grocer 10/States/Locked").activeSelf);
			Tap("Grocer 10");
			Assert.Equal("Unlocks at level 4", Text("LockedDialog/Message"));
			Tap("LockedDialog/CloseButton");

			UserInfo.Instance.Load(new UserInfoMessage { level = 4, cash = 500, favorPoints = 20 });
			RunFrames(2);
			Assert.True(InState("UnderConstruction"));
			Tap("Grocer 10");
			RunFrames(1);
			Assert.Equal("0/2", PartQuantity(0));
			Tap("GrocerRepairDialog/RepairButton");
			Assert.True(IsOpen("GrocerRepairDialog"));
			Assert.True(InState("UnderConstruction"));

			BoardStorageManager.Instance.StoreBoardItem(9100001, 2, false);
			Tap("GrocerRepairDialog/RepairButton");
			RunFrames(1);
			Assert.False(IsOpen("GrocerRepairDialog"));
			Assert.True(InState("NeedsClick"));
			Assert.Equal(400, UserInfo.Instance.Cash);
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(9100001));

			Tap("Grocer 10");
			RunFrames(1);
			Assert.True(InState("Restocking"));
			Assert.Equal(6010000, Server.ChangeEvents.OfType<TapOnConstructedCellChangeEventMessage>().Single().itemId);
		}

		/// <summary>
		/// The part cells share their prefab's name, so they are told apart by their order.
		/// </summary>
		private static string PartQuantity(int index)
		{
			return PlayerLoop.ActiveComponents<FontController>().Where(label => label.gameObject.name == "Quantity" && label.transform.parent.parent.name == "PartsNeededItem").ElementAt(index).text;
		}
	}
}
