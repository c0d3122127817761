/*
 * Counter tests put a batch of bread on Counter 3 and check each way it can leave: sold early for
 * gems, served for social points, thrown away, served to customers over time, or served during
 * time away from the game. Each test reads currencies, the counter's remaining quantity, on-screen
 * text and the latest cell change event sent to the server. Frame counts are written as seconds
 * times 30.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Counter 3 gets six servings of bread (10 coins a batch of 6); the user has 20 gems, 12 social
	/// points and 500 coins.
	/// </summary>
	public class CounterTests : Scene
	{
		private static CounterCellBehaviour PutBread()
		{
			var counter = Find("Counter 3").GetComponent<CounterCellBehaviour>();
			// Item 1101002 is the food that bread craft 102 puts on this counter in the cooking
			// tests.
			counter.CollectFood(1101002, 6, 0, Vector3.zero);
			RunFrames(2);
			return counter;
		}

		private string LastCellEvent()
		{
			return Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.key;
		}

		[Fact]
		public void ACounterSellsItsFoodForGemsOrSocialPointsOrThrowsItAwayAfterAConfirm()
		{
			StartGame();
			var counter = PutBread();
			Tap("Counter 3");
			Assert.Equal("6", Text("CounterProgressView/Count"));
			// Finishing all six servings costs 2 gems, or 4 social points for the quick serve.
			Assert.Equal("2", Text("CounterProgressView/SellButton/Cost"));
			Assert.Equal("4", Text("CounterProgressView/QuickServeButton/Cost"));

			Tap("CounterProgressView/SellButton");
			Assert.Equal("6", Text("CounterConfirmQuickSellDialog/Reward"));
			Tap("CounterConfirmQuickSellDialog/GemsButton");
			RunFrames(1);
			// 20 - 2 = 18 gems, and 500 + 6 = 506 coins, the reward the dialog showed.
			Assert.Equal(18, UserInfo.Instance.FavorAmount);
			Assert.Equal(506, UserInfo.Instance.Cash);
			Assert.Equal(nameof(FertilizeServingCraftChangeEventMessage), LastCellEvent());
			Assert.True(counter.IsCounterFree);
			Assert.False(IsOpen("CounterProgressView"));

			PutBread();
			Tap("CounterProgressView/QuickServeButton");
			// 12 - 4 = 8 social points, with no confirm needed.
			Assert.Equal(8, AppUserInfo.Instance.SocialPoint);
			Assert.Equal(nameof(FertilizeSocialServingCraftChangeEventMessage), LastCellEvent());

			PutBread();
			Tap("CounterProgressView/DiscardButton");
			Tap("CounterConfirmDiscardDialog/DiscardButton");
			Assert.True(counter.IsCounterFree);
			// Coins stand 6 above the 506 after the sale; the test checks only this total after
			// the quick serve and the discard.
			Assert.Equal(512, UserInfo.Instance.Cash);
			Assert.Equal(nameof(DiscardServingCraftChangeEventMessage), LastCellEvent());
		}

		[Fact]
		public void SellingWithoutTheGemsOrTheSocialPointsIsRefused()
		{
			StartGame();
			var counter = PutBread();
			// Spending 19 of 20 gems leaves 1, and taking 9 of the 12 social points from storage
			// leaves 3.
			CurrencyManager.Instance.SpendCurrency(19, CurrencyManager.CurrencyType.FAVORPOINTS);
			BoardStorageManager.Instance.UnstoreItem(AppConstants.Instance.SocialPointsItemId, 9);
			Tap("Counter 3");

			Tap("CounterProgressView/QuickServeButton");
			// 3 social points fall short of the 4 needed, so nothing is served.
			Assert.Equal(6, counter.TotalOrderQuantity);
			Tap("CounterProgressView/SellButton");
			Tap("CounterConfirmQuickSellDialog/GemsButton");
			// 1 gem against a cost of 2 is 1 short, and the servings stay.
			Assert.Equal("You need 1 more gems.", Text("NotEnoughCurrencyDialog/Message"));
			Assert.Equal(6, counter.TotalOrderQuantity);
		}

		[Fact]
		public void TimeAwayServesTheCountersFoodAndGrantsItsCashButAShortGapGrantsNothing()
		{
			StartGame();
			var counter = PutBread();
			// A user whose time was never stored, as the content's new one, has been away for no time.
			AppUserInfo.Instance.LastFastSimulationTime = 0;
			FastSimulationManager.Instance.Initialize();

			// A 30-second pause is a short gap: nothing is served and no fast simulation event is
			// sent.
			PlayerLoop.Pause();
			RunFrames(30 * 30);
			PlayerLoop.Resume();
			Assert.Equal(6, counter.TotalOrderQuantity);
			Assert.Empty(Server.ChangeEvents.OfType<FastSimulationChangeEventMessage>());

			PlayerLoop.Pause();
			// Ten minutes away serve all six servings, earn 6 coins (500 to 506) and send a single
			// fast simulation event that is not marked as from login.
			RunFrames(30 * 600);
			PlayerLoop.Resume();
			RunFrames(1);

			Assert.True(counter.IsCounterFree);
			Assert.Equal(506, UserInfo.Instance.Cash);
			Assert.Equal("Your bakery earned 6 coins while you were away.", Text("MessageDialog/Message"));
			var simulation = Server.ChangeEvents.OfType<FastSimulationChangeEventMessage>().Single();
			Assert.Equal(6, simulation.cashEarned);
			Assert.False(simulation.fromLogin);
		}

		[Fact]
		public void AtFullHappinessACustomerComesEveryFiveSeconds()
		{
			StartGame();
			PutBread();
			UserInfo.Instance.Load(new Belsavel.Core.GameContext.UserInfoMessage { level = 3, cash = 500, happiness = 1f });
			// Waits for the first customer, then runs 5 seconds and two frames more, by which time
			// a second one has come.
			while (!Object.FindObjectOfType<Customer>())
			{
				RunFrames(1);
			}
			RunFrames(30 * 5 + 2);

			Assert.Equal(2, Object.FindObjectsOfType<Customer>().Length);
		}

		[Fact]
		public void CustomersComeInTakeTheCountersServingsEatPayAndLeave()
		{
			StartGame();
			var counter = PutBread();
			int cash = UserInfo.Instance.Cash;

			// After 25 seconds one serving has been taken from Counter 3 but nothing has been paid
			// yet.
			RunFrames(30 * 25);
			var served = Server.ChangeEvents.OfType<CellChangeEvent>().Where(e => e.changeEvent.key == nameof(ServeFoodChangeEventMessage)).ToList();
			Assert.Single(served);
			Assert.Equal(3UL, served[0].cellChangeEventMessage.cellId);
			Assert.Equal(5, counter.TotalOrderQuantity);
			Assert.Equal(cash, UserInfo.Instance.Cash);

			// 240 more seconds serve all six, one event each, and bring 6 coins; every customer
			// has left by then.
			RunFrames(30 * 240);
			Assert.True(counter.IsCounterFree);
			Assert.Equal(6, Server.ChangeEvents.OfType<CellChangeEvent>().Count(e => e.changeEvent.key == nameof(ServeFoodChangeEventMessage)));
			Assert.Equal(cash + 6, UserInfo.Instance.Cash);
			Assert.Empty(Object.FindObjectsOfType<Customer>());
		}
	}
}
