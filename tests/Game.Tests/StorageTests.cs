/*
 * Checks the storage dialog's capacity text and discarding, the full-storage refusal and the
 * upgrade that fixes it, a quest that points at that upgrade, and harvesting the garden into
 * storage. Storage contents are set directly through BoardStorageManager. Results are read from
 * dialog labels, storage counts and the change events the server recorded after a frame.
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
	/// The storage holds 20 items (5 strawberries and 3 flour to start); the bigger one, for 200
	/// coins, holds 40. The garden (cell 13) has 3 strawberries ripe.
	/// </summary>
	public class StorageTests : Scene
	{
		[Fact]
		public void StorageShowsWhatItHoldsAndThrowsAnItemAway()
		{
			StartGame();
			Tap("Storage 12");

			// Deleting the 3 flour takes the used capacity from 9 to 6 and sends one discard event
			// carrying all 3.
			Assert.Equal("9/20", Text("StorageDialog/Capacity"));
			Assert.Equal("3", Text("StorageItem 1/Amount"));
			Tap("StorageItem 1/DeleteButton");
			Assert.Equal("6/20", Text("StorageDialog/Capacity"));
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			RunFrames(1);
			var discard = Server.ChangeEvents.OfType<DiscardIngredientChangeEventMessage>().Single();
			Assert.Equal(1001002, discard.ingredientId);
			Assert.Equal(3, discard.quantity);
		}

		[Fact]
		public void AFullStorageRefusesAnIngredientAndOffersTheUpgradeThatMakesRoom()
		{
			StartGame();
			// Storing 14 more fills the storage, so the fertilized stove's harvest is refused and
			// the full slider opens.
			BoardStorageManager.Instance.StoreBoardItem(1001001, 14, false);
			var stove = Find("Stove 2").GetComponent<CookingCellBehaviour>();
			stove.StartCraft(107);
			stove.Fertilize();
			RunFrames(2);
			Assert.False(stove.Harvest());
			Assert.True(IsOpen("StorageFullSlider"));

			// 500 - 400 leaves 100 coins, under the 200-coin upgrade; adding 400 back makes 500,
			// and the upgrade leaves 300.
			CurrencyManager.Instance.SpendCurrency(400, CurrencyManager.CurrencyType.CASH);
			Tap("StorageFullSlider/UpgradeButton");
			Assert.True(Find("StorageDialog/UpgradeButton/Highlight").activeSelf);
			Tap("StorageDialog/UpgradeButton");
			Assert.Equal("You don't have enough coins.", Text("MessageDialog/Message"));
			Tap("MessageDialog/ContinueButton");

			CurrencyManager.Instance.AddCurrency(400, CurrencyManager.CurrencyType.CASH);
			Tap("StorageDialog/UpgradeButton");
			Assert.Equal("20/40", Text("StorageDialog/Capacity"));
			Assert.Equal(300, UserInfo.Instance.Cash);
			// The upgrade is the newest cell change event, and after it the stove's harvest fits
			// into storage.
			Assert.Equal(nameof(UpgradeStorageChangeEventMessage), Server.ChangeEvents.OfType<CellChangeEvent>().Last().changeEvent.key);
			Assert.True(stove.Harvest());
			Assert.Equal(1, BoardStorageManager.Instance.GetNumberInStorage(1001004));
		}

		[Fact]
		public void AQuestsGoButtonOpensTheStorageWithItsUpgradePointedAt()
		{
			StartGame();
			Belsavel.Quests.QuestViewController.Present(new Belsavel.Quests.QuestViewController(6));
			RunFrames(1);
			Assert.Equal("Room to Grow", Text("QuestDialog/Title"));

			Tap("QuestDialog/GoButton");

			Assert.False(IsOpen("QuestDialog"));
			Assert.True(Find("StorageDialog/UpgradeButton/Highlight").activeSelf);
		}

		/// <summary>
		/// True when the garden's animator is in the named state on layer 0.
		/// </summary>
		private static bool GardenIs(string state)
		{
			return Find("Garden 13").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		[Fact]
		public void TheRipeGardenIsHarvestedIntoStorageAndStaysRipeWhileStorageIsFull()
		{
			StartGame();
			RunFrames(2);
			// While storage is full the garden stays Ripe; once the 10 are removed the harvest
			// goes through, and 5 strawberries plus the 3 ripe ones make 8.
			BoardStorageManager.Instance.StoreBoardItem(9100001, 10, false);
			Tap("Garden 13");
			Assert.True(IsOpen("StorageFullSlider"));
			Assert.True(GardenIs("Ripe"));

			BoardStorageManager.Instance.UnstoreItem(9100001, 10);
			Tap("Garden 13");
			RunFrames(1);
			Assert.True(GardenIs("Empty"));
			Assert.Equal(8, BoardStorageManager.Instance.GetNumberInStorage(1001001));
			// Only the successful harvest sent a HarvestCraft event; the refused one sent none.
			Assert.Single(Server.ChangeEvents.OfType<CellChangeEvent>(), e => e.changeEvent.key == nameof(Belsavel.Crafting.ChangeEvents.HarvestCraftChangeEventMessage));
		}
	}
}
