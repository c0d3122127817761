/*
 * Exercises the order board through its cell, its dialog and OrderBoardManager. It covers which
 * slots a level opens, how tickets fill slots and refill the queue, delivering with food or gems,
 * discards, cooldowns and the gem upsell. Tests check both the visible labels and the change
 * events the server receives. OpenOrderBoard starts the game and taps the board, and
 * LastChangeEvent returns the newest event of a type, throwing when none was sent.
 */
using System.Linq;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.Game.OrderBoard;
using Belsavel.OrderBoard;
using Belsavel.OrderBoard.ChangeEvents;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The user is at level 3: two slots, the first holding a full order of bread whose reward
	/// teaches the cream puff, and the third slot unlocks at level 6.
	/// </summary>
	public class OrderBoardTests : Scene
	{
		private void OpenOrderBoard()
		{
			StartGame();
			RunFrames(2);
			Tap("Order Board 11");
		}

		private T LastChangeEvent<T>()
		{
			return Server.ChangeEvents.OfType<T>().Last();
		}

		[Fact]
		public void TappingTheBoardOpensItsOrdersAndALockedBoardTellsItsLevel()
		{
			OpenOrderBoard();

			// The first slot's order is complete, so the board shows its Finished state.
			Assert.True(Find("Order Board 11").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Finished"));
			Assert.True(Find("Order Board 11/States/Finished").activeSelf);
			Assert.False(IsOpen("Boxing"));
			Assert.Equal("Morning bread", Text("OrderBoardCell 0/Normal/Name"));
			Assert.Equal("Tart for the mayor", Text("OrderBoardCell 1/Normal/Name"));
			// Slot 1 cannot be filled from storage, and its gem delivery costs 6.
			Assert.Equal("6", Text("OrderBoardCell 1/Normal/DeliverGemButton/Label"));
			Assert.Equal("Unlocks at level 6", Text("OrderBoardCell 2/Locked/Label"));
			Tap("OrderBoardDialog/CloseButton");

			// At level 1 the board is locked, so a tap shows the level 2 message instead of the
			// dialog.
			UserInfo.Instance.Load(new UserInfoMessage { level = 1 });
			RunFrames(2);
			Tap("Order Board 11");

			Assert.True(Find("Order Board 11/States/Locked").activeSelf);
			Assert.False(IsOpen("OrderBoardDialog"));
			Assert.Equal("Unlocks at level 2", Text("MessageDialog/Message"));
		}

		[Fact]
		public void SlotsComeFromTicketsByLevelAndALowQueueAsksTheServerForMore()
		{
			StartGame();
			RunFrames(2);
			// The slot at start was filled from ticket t1.
			Assert.Equal("t1", LastChangeEvent<OrderBoardAddSlotChangeEventMessage>().ticketId);

			// Level 6 opens a third slot, filled from the queue's next ticket, which leaves t3 and
			// t4.
			UserInfo.Instance.Load(new UserInfoMessage { level = 6 });
			Assert.Equal(3, OrderBoardManager.Instance.GetSlotCount());
			Assert.Equal("Picnic basket", OrderBoardManager.Instance.GetOrderSlotForIndex(2).Name);
			Assert.Equal(new[] { "t3", "t4" }, OrderTicketList.Instance.GetTickets().Select(ticket => ticket.id));

			// Discarding puts slot 2 on the discard cooldown; within two frames the server refills
			// the queue from t4 on to t4.1, with no processing dialog.
			Assert.True(OrderBoardManager.Instance.DiscardSlot(2));
			Assert.Equal(AppConstants.Instance.OrderBoardDiscardSlotCooldown, OrderBoardManager.Instance.GetOrderSlotForIndex(2).Cooldown);
			RunFrames(2);

			Assert.False(IsOpen("ProcessingViewDialog"));
			Assert.Equal(new[] { "t4", "t1.1", "t2.1", "t3.1", "t4.1" }, OrderTicketList.Instance.GetTickets().Select(ticket => ticket.id));

			// Below a higher minimum, a queue of more than one ticket asks for more without blocking.
			OrderTicketList.Instance.Data.minTickets = 6;
			// Discarding slot 1 then leaves the queue under six but above one, so the request goes
			// out without the processing dialog and the queue grows to 8.
			RunFrames(30 * 6);
			Assert.True(OrderBoardManager.Instance.DiscardSlot(1));
			Assert.False(IsOpen("ProcessingViewDialog"));
			RunFrames(2);
			Assert.Equal(8, OrderTicketList.Instance.GetTickets().Count);
		}

		[Fact]
		public void AFullOrderDeliversItsRewardsAndLootAndAnUnfilledOneIsRefused()
		{
			OpenOrderBoard();
			int cash = UserInfo.Instance.Cash;
			int experience = UserInfo.Instance.DisplayExperience;

			// Slot 1 is unfilled: its deliver button is hidden and CompleteSlot refuses it, so
			// only slot 0's delivery below sends an event.
			Assert.False(Find("OrderBoardCell 1/Normal").transform.FindChild("DeliverButton").gameObject.activeSelf);
			Assert.False(OrderBoardManager.Instance.CompleteSlot(1));
			Tap("OrderBoardCell 0/Normal/DeliverButton");
			RunFrames(20);
			var complete = LastChangeEvent<OrderBoardCompleteOrderChangeEventMessage>();
			Assert.Equal(0, complete.slotId);
			// Loot may drop 25 coins, recorded under key 11 in the event's counter, and paid on
			// delivery; the order's 40 coins, 5 experience and the cream puff recipe wait for the
			// claim.
			int lootCash = complete.lootDropCounter.ContainsKey(11) ? 25 : 0;
			Assert.Equal(cash + lootCash, UserInfo.Instance.Cash);
			Assert.False(DiscoveryManager.Instance.IsKnownRecipe(104));
			Tap("OrderBoardRewardDialog/ClaimButton");

			Assert.Equal(cash + 40 + lootCash, UserInfo.Instance.Cash);
			Assert.Equal(experience + 5, UserInfo.Instance.DisplayExperience);
			Assert.True(DiscoveryManager.Instance.IsKnownRecipe(104));
			Assert.Single(Server.ChangeEvents.OfType<OrderBoardCompleteOrderChangeEventMessage>());
			Assert.True(Find("OrderBoardCell 0/Refreshing").activeSelf);
			// The slot refreshes on the submit cooldown, allowing for one second already elapsed.
			Assert.InRange(OrderBoardManager.Instance.GetOrderSlotForIndex(0).Cooldown, AppConstants.Instance.OrderBoardSubmitSlotCooldown - 1, AppConstants.Instance.OrderBoardSubmitSlotCooldown);
		}

		[Fact]
		public void FoodFillsTheReadySlotsInOrderAndWhatIsLeftComesBack()
		{
			StartGame();
			UserInfo.Instance.Load(new UserInfoMessage { level = 6 });

			// At level 6 the board wants six of item 1101001; adding 7 gives 4 to slot 1 and 2 to
			// slot 2's first requirement, and returns the 1 left over.
			Assert.Equal(6, OrderBoardManager.Instance.GetCountConsumedByOrderBoard(1101001));
			Assert.Equal(1, OrderBoardManager.Instance.AddOrderItems(1101001, 7));
			Assert.Equal(4, OrderBoardManager.Instance.GetOrderSlotForIndex(1).ItemRequirements[0].FulfilledCount);
			Assert.Equal(new[] { 2, 0 }, OrderBoardManager.Instance.GetOrderSlotForIndex(2).ItemRequirements.Select(item => item.FulfilledCount));

			// Once slot 0 is discarded, the board wants six of item 1101002.
			OrderBoardManager.Instance.DiscardSlot(0);
			Assert.Equal(6, OrderBoardManager.Instance.GetCountConsumedByOrderBoard(1101002));
		}

		[Fact]
		public void GemsDeliverAnOrderAndSpeedUpASlotAndADiscardWaitsForTheConfirm()
		{
			OpenOrderBoard();
			// The four tarts missing take two crafts where one makes two batches: 3 + 3 × 4 / 8.
			AppCraftList.Instance.LoadById(101).BaseCraft.product.quantity = 2;
			Assert.Equal(4, OrderBoardManager.Instance.GetPartialCompleteFavorCost(1));
			AppCraftList.Instance.LoadById(101).BaseCraft.product.quantity = 1;

			// Delivering slot 1 with gems costs 6, so 20 gems leave 14, and the reward dialog
			// appears after the frames.
			Tap("OrderBoardCell 1/Normal/DeliverGemButton");
			Assert.Equal(6, LastChangeEvent<OrderBoardCompletePartialOrderChangeEventMessage>().favorCost);
			Assert.Equal(14, UserInfo.Instance.FavorAmount);
			RunFrames(20);
			Tap("OrderBoardRewardDialog/ClaimButton");

			// Speeding up the refresh costs 4 more gems (14 to 10) and sets the cooldown to zero;
			// after 90 frames the slot shows its next order.
			Tap("OrderBoardCell 1/Refreshing/SpeedUpButton");
			Assert.Equal(4, LastChangeEvent<SpeedUpOrderBoardCooldownChangeEventMessage>().favorCost);
			Assert.Equal(10, UserInfo.Instance.FavorAmount);
			Assert.Equal(0, OrderBoardManager.Instance.GetOrderSlotForIndex(1).Cooldown);
			RunFrames(90);
			Assert.Equal("Picnic basket", Text("OrderBoardCell 1/Normal/Name"));

			// A discard asks first: Cancel sends no discard event, while Continue sends one for
			// slot 0, which then refreshes.
			Tap("OrderBoardCell 0/Normal/DiscardButton");
			Tap("MessageDialog/CancelButton");
			Assert.Empty(Server.ChangeEvents.OfType<OrderBoardDiscardTicketChangeEventMessage>());
			Tap("OrderBoardCell 0/Normal/DiscardButton");
			Assert.Equal("Discard this order?", Text("MessageDialog/Message"));
			Tap("MessageDialog/ContinueButton");
			Assert.Equal(0, LastChangeEvent<OrderBoardDiscardTicketChangeEventMessage>().slotId);
			RunFrames(20);
			Assert.True(Find("OrderBoardCell 0/Refreshing").activeSelf);
		}

		[Fact]
		public void WithoutTheGemsTheUpsellOffersTheGemPacks()
		{
			OpenOrderBoard();
			// Spending 18 of 20 gems leaves 2 against the 6 needed, so no event is sent, the
			// dialog asks for 4 more, and the gem shop lists only two packs.
			CurrencyManager.Instance.SpendCurrency(18, CurrencyManager.CurrencyType.FAVORPOINTS);

			Tap("OrderBoardCell 1/Normal/DeliverGemButton");

			Assert.Empty(Server.ChangeEvents.OfType<OrderBoardCompletePartialOrderChangeEventMessage>());
			Assert.Equal("You need 4 more gems.", Text("NotEnoughCurrencyDialog/Message"));
			Assert.Equal("Handful of gems", Text("CurrencyShopGemCell 0/Name"));
			Assert.Equal("+10", Text("CurrencyShopGemCell 1/Bonus"));
			Assert.False(IsOpen("CurrencyShopGemCell 2"));
		}
	}
}
