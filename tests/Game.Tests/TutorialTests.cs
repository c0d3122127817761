/*
 * Plays tutorial 1 from the order board, along with small tutorials built in code, and checks
 * which dialogs show, what the grocer sells, and whether the simulation moves while a tutorial
 * runs. TutorialPlays writes a one-step tutorial into TutorialManager's data under the given id
 * and then plays it, so that id's content is replaced for the rest of the test. Frame counts
 * assume 30 frames a second, as the two-second auto-advance case bears out.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Belsavel.Tutorials;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The content's tutorial 1 plays at the order board's first tap: the board and the pantry,
	/// where the flour alone is for sale, two of it; then a customer at chair 6, the stove's
	/// cooking dialog with its soup, the oven's cream puff started, the HUD back, the counters sold
	/// at once, guests again and the level-up dialog. The user has 3 flour and 20 gems.
	/// </summary>
	public class TutorialTests : Scene
	{
		/// <summary>
		/// Prefix for action class names; the action's own name is appended with no separator, so
		/// "HideHUD" becomes TutorialActionHideHUD.
		/// </summary>
		private const string kActions = "Belsavel.Game.Tutorials.Actions.TutorialAction";
		private const int kFlour = 1001002;

		private static bool InState(string cell, string state)
		{
			return Find(cell).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		/// <summary>
		/// Puts five of food 1101005 on counter 3 and lets two frames run so that a customer can
		/// order it.
		/// </summary>
		private static CounterCellBehaviour PutSoup()
		{
			var counter = Find("Counter 3").GetComponent<CounterCellBehaviour>();
			counter.CollectFood(1101005, 5, 0, Vector3.zero);
			RunFrames(2);
			return counter;
		}

		/// <summary>
		/// Counts served customers as the ServeFood cell change events the server recorded.
		/// </summary>
		private static int ServedCustomers(GameServer.Server server)
		{
			return server.ChangeEvents.OfType<CellChangeEvent>().Count(e => e.changeEvent.key == nameof(ServeFoodChangeEventMessage));
		}

		/// <summary>
		/// Returns PlayTutorial's result, which is false when the tutorial does not start.
		/// </summary>
		private static bool TutorialPlays(int tutorialId, params TutorialActionMessage[] actions)
		{
			var tutorial = new TutorialMessage();
			tutorial.steps.Add(new TutorialStepMessage());
			tutorial.steps[0].actions.AddRange(actions);
			TutorialManager.Instance.Data.data[tutorialId] = tutorial;
			return TutorialManager.Instance.PlayTutorial(tutorialId);
		}

		[Fact]
		public void TheOrderBoardsFirstTapPlaysTheTutorialStepByStepAndOnlyOnce()
		{
			StartGame();
			RunFrames(2);
			var counter = PutSoup();
			Tap("Order Board 11");

			Assert.True(TutorialManager.Instance.IsUserInTutorial());
			Assert.False(IsOpen("HUDRootView"));
			Assert.True(IsOpen("OrderBoardDialog") && IsOpen("GrocerDialog"));
			// 18,000 frames run while paused, then 750 more once resumed; the absence of any
			// fast-simulation event or served customer shows the tutorial holding the game still.
			PlayerLoop.Pause();
			RunFrames(30 * 600);
			PlayerLoop.Resume();
			RunFrames(30 * 25);
			Assert.Empty(Server.ChangeEvents.OfType<FastSimulationChangeEventMessage>());
			Assert.Equal(0, ServedCustomers(Server));

			// Escape does not close the grocer during its tutorial step.
			Input.PressKey(KeyCode.Escape);
			RunFrames(1);
			Assert.True(IsOpen("GrocerDialog"));
			// Item 1 is not for sale, and the close button stays hidden after the first flour buy;
			// a third buy adds nothing, leaving 3 + 2 = 5 flour and none of 1001003.
			Tap("GrocerItem 1/BuyButton");
			Tap("GrocerItem 0/BuyButton");
			Assert.False(Find("GrocerDialog").transform.FindChild("CloseButton").gameObject.activeSelf);
			Tap("GrocerItem 0/BuyButton");
			Tap("GrocerItem 0/BuyButton");
			Assert.Equal(new[] { 5, 0 }, new[] { BoardStorageManager.Instance.GetNumberInStorage(kFlour), BoardStorageManager.Instance.GetNumberInStorage(1001003) });
			Tap("GrocerDialog/CloseButton");
			RunFrames(2);

			Assert.False(IsOpen("OrderBoardDialog") || IsOpen("HUDRootView"));
			Assert.NotNull(Find("Chair 6/tutorial_customer").GetComponent<Customer>());
			Assert.Equal(4, counter.TotalOrderQuantity);
			Assert.Equal("Vegetable Soup", Find("CookingRow 0/Name").GetComponent<Belsavel.UI.FontController>().text);
			Assert.True(Find("CookingRow 0").GetComponent<UnityEngine.UI.Toggle>().isOn && Find("CookingRow 1/Disabled").activeSelf);
			Tap("CookingDialog/Recipe/Have/CookButton");
			RunFrames(1);

			// Cooking starts both the stove and the oven, and the oven's craft is 104.
			Assert.True(InState("Stove 2", "Crafting") && InState("Oven 1", "Crafting"));
			Assert.Equal(104, Find("Oven 1").GetComponent<CookingCellBehaviour>().MostRecentCraftId);
			Assert.True(IsOpen("HUDRootView") && IsOpen("LevelUpDialog"));
			Assert.True(counter.IsCounterFree);
			// 20 gems less one.
			Assert.Equal(19, UserInfo.Instance.FavorAmount);
			PutSoup();
			RunFrames(30 * 25);
			// With a second soup on the counter, two customers are served within 750 frames.
			Assert.Equal(2, ServedCustomers(Server));

			Tap("LevelUpDialog/ContinueButton");
			Assert.False(TutorialManager.Instance.IsUserInTutorial());
			Assert.True(IsOpen("HUDRootView"));
			// After the level-up, the order board opens without the grocer, so tutorial 1 does not
			// play again.
			Tap("Order Board 11");
			Assert.True(IsOpen("OrderBoardDialog"));
			Assert.False(IsOpen("GrocerDialog"));
		}

		[Fact]
		public void ATutorialPlaysOnceAndNotBesideAnotherAndADialogGoesOnAfterItsAutoAdvanceTime()
		{
			StartGame();
			RunFrames(2);
			var cookingDialog = new TutorialActionMessage { actionClassName = kActions + "ShowCookingDialog", cellId = 1, craftInfo = new TutorialActionCraftInfoMessage { craftId = 102 }, autoAdvanceTime = 2 };

			// Tutorial 7 does not start.
			Assert.False(TutorialManager.Instance.PlayTutorial(7));
			Assert.True(TutorialPlays(2, new TutorialActionMessage { actionClassName = kActions + "HideHUD" }, cookingDialog));
			// Tutorial 1 cannot start while tutorial 2 is running.
			Assert.False(TutorialManager.Instance.PlayTutorial(1));
			Assert.False(IsOpen("HUDRootView"));
			// autoAdvanceTime 2 is about 60 frames: the tutorial is still running after 30 and
			// finished after 61.
			RunFrames(30);
			Assert.True(TutorialManager.Instance.IsUserInTutorial());
			RunFrames(31);

			Assert.False(TutorialManager.Instance.IsUserInTutorial());
			Assert.True(IsOpen("HUDRootView") && IsOpen("CookingDialog"));
			// A finished tutorial does not play again.
			Assert.False(TutorialManager.Instance.PlayTutorial(2));
		}

		[Fact]
		public void TheTutorialsCustomerNeedsFoodAndTakesAnyChairWhenItsCellHasNone()
		{
			StartGame();
			RunFrames(2);

			// The customer needs food on the counter: with none, chair 6 stays empty.
			TutorialPlays(2, new TutorialActionMessage { actionClassName = kActions + "SpawnCustomerOnChair", cellId = 6 });
			RunFrames(2);
			Assert.Empty(Object.FindObjectsOfType<Customer>());

			var counter = PutSoup();
			// Cell 5 is asked for, yet the customer sits on chair 6.
			TutorialPlays(3, new TutorialActionMessage { actionClassName = kActions + "SpawnCustomerOnChair", cellId = 5 });
			RunFrames(2);
			Assert.NotNull(Find("Chair 6/tutorial_customer").GetComponent<Customer>());
			Assert.Equal(4, counter.TotalOrderQuantity);
		}
	}
}
