/*
 * Checks quests through the managers and the dialogs they open. It covers a new quest's intro,
 * progress from the board's population and from crafts, completion rewards and events, expired
 * quests bought with gems, and quests that start at a level. AddTable places item 4001001 at a
 * given cell, which is the step that advances the population quest.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Game;
using Belsavel.Quests;
using Xunit;

namespace Game.Tests
{
	public class QuestTests : Scene
	{
		private void AddTable(ulong cellId, int x, int y)
		{
			BoardManager.Instance.AddCell(new AppCellInfoMessage { baseCell = new CellMessage { cellId = cellId, itemId = 4001001, x = x, y = y } });
		}

		[Fact]
		public void ANewQuestShowsItsIntroAdvancesWithThePopulationAndShowsItsCompletion()
		{
			StartGame();
			RunFrames(1);
			Assert.Equal("Grand Opening", Text("QuestIntroDialog/Title"));
			Tap("QuestIntroDialog/CloseButton");
			Assert.Equal("Population 6/8", Text("QuestDialog/Tasks"));
			Tap("QuestDialog/CloseButton");

			// One more table takes the population from 6 to 8 and completes quest 1: it leaves the
			// visible list, stores its 2 parts, sends its completion event and shows quest 2 at 8.
			AddTable(20, 4, 3);
			RunFrames(1);

			var opening = QuestManager.Instance.LoadQuestById(1);
			Assert.True(((Quest)opening).IsCompleted);
			Assert.DoesNotContain(opening, VisibleQuestList.Instance.QuestList);
			Assert.Equal(2, BoardStorageManager.Instance.GetNumberInStorage(9100001));
			Assert.Contains(Server.ChangeEvents, e => e is QuestCompleteChangeEventMessage complete && complete.questId == 1);
			Assert.Contains(VisibleQuestList.Instance.QuestList, quest => quest.Id == 2);
			Assert.Equal(8, ((Quest)QuestManager.Instance.LoadQuestById(2)).Tasks.Single().GetProgress());
			// The completion dialog comes after the start's notices; once it closes, the login
			// dialog opens, not another intro.
			Tap("MandatoryNoticeDialog/Button");
			Tap("ValuePackDialog/CloseButton");
			Tap("DynamicItemNoticeDialog/Button");
			Assert.Equal("Grand Opening", Text("QuestCompleteDialog/Title"));
			Assert.Equal("2 Brick", Text("QuestCompleteDialog/Message"));
			Tap("QuestCompleteDialog/CloseButton");
			Assert.True(IsOpen("FBLoginDialog"));
			Assert.False(IsOpen("QuestIntroDialog"));
		}

		[Fact]
		public void AnExpiredQuestOffersItsRewardForGemsOrClosesWithoutIt()
		{
			StartGame();
			var summer = QuestManager.Instance.LoadQuestById(3);
			Assert.True(summer.IsExpired);

			// The last chance costs 5 gems, so 20 leave 15, and the quest's reward of 5 of item
			// 1001002 is stored; the quest then leaves the list.
			QuestUIManager.Instance.OnExpiredQuestSelected(summer, null);
			Assert.Equal("5", Text("QuestLastChanceDialog/BuyButton/Label"));
			Tap("QuestLastChanceDialog/BuyButton");

			Assert.Equal(15, UserInfo.Instance.FavorAmount);
			Assert.Equal(5, BoardStorageManager.Instance.GetNumberInStorage(1001002));
			VisibleQuestList.Instance.UpdateQuestList();
			Assert.DoesNotContain(summer, VisibleQuestList.Instance.QuestList);
			Assert.False(QuestUIManager.Instance.CompleteExpiredQuest(1));
		}

		[Fact]
		public void BuyingALastChanceWithoutTheGemsIsRefused()
		{
			StartGame();
			// Two gems are left against the 5 needed, so the buy shows the not-enough-favor
			// message, takes nothing and leaves the dialog open.
			Belsavel.Currency.CurrencyManager.Instance.SpendCurrency(18, Belsavel.Currency.CurrencyManager.CurrencyType.FAVORPOINTS);

			QuestUIManager.Instance.OnExpiredQuestSelected(QuestManager.Instance.LoadQuestById(3), null);
			Tap("QuestLastChanceDialog/BuyButton");

			Assert.Equal(AppSharedStrings.FailMessageBodyNotEnoughFavor, Text("MessageDialog/Message"));
			Assert.Equal(2, UserInfo.Instance.FavorAmount);
			Assert.True(IsOpen("QuestLastChanceDialog"));
		}

		[Fact]
		public void AQuestLockedByLevelStartsWhenTheLevelIsReached()
		{
			StartGame();
			IQuest started = null;
			// The handler records the quest that OnQuestStarted passes, and loading level 5 starts
			// quest 4.
			QuestManager.OnQuestStarted += quest => started = quest;
			Assert.False(((Quest)QuestManager.Instance.LoadQuestById(4)).IsStarted);

			UserInfo.Instance.Load(new UserInfoMessage { level = 5 });

			Assert.Equal(4, started.Id);
			Assert.False(IsOpen("QuestIntroDialog") && Text("QuestIntroDialog/Title") == "Big Bakery");
		}

		[Fact]
		public void TheCreamPuffQuestAdvancesAsItsRecipeIsLearnedThenStarted()
		{
			StartGame();
			var oven = UnityEngine.Object.FindObjectsOfType<CookingCellBehaviour>().Single(cell => cell.Cell.CellId == 1);
			var creamPuffs = (Quest)QuestManager.Instance.LoadQuestById(8);
			// Fertilize finishes the craft at once. Harvesting craft 201 brings the quest's first
			// two tasks to 1, and the third stays at 0 until recipe 104 is started, which
			// completes the quest.
			oven.StartCraft(201);
			oven.Fertilize();
			RunFrames(2);
			oven.Harvest();
			RunFrames(1);
			Assert.Equal(new[] { 1, 1, 0 }, creamPuffs.Tasks.Select(task => task.GetProgress()));

			oven.StartCraft(104);
			Assert.True(creamPuffs.IsCompleted);
		}

		[Fact]
		public void HarvestingTheTasksCraftAdvancesItsQuestToCompletion()
		{
			StartGame();
			var oven = UnityEngine.Object.FindObjectsOfType<CookingCellBehaviour>().Single(cell => cell.Cell.CellId == 1);
			int strawberries = BoardStorageManager.Instance.GetNumberInStorage(1001001);
			// Three of item 1001002 are stored as ingredients; each harvest of craft 102 moves
			// quest 5 on by one, so the second harvest completes it.
			BoardStorageManager.Instance.StoreBoardItem(1001002, 3, false);
			for (int i = 0; i < 2; i++)
			{
				oven.StartCraft(102);
				oven.Fertilize();
				RunFrames(2);
				oven.Harvest();
				RunFrames(1);
				if (i == 0)
				{
					Assert.Equal(1, ((Quest)QuestManager.Instance.LoadQuestById(5)).Tasks.Single().GetProgress());
				}
			}

			Assert.True(((Quest)QuestManager.Instance.LoadQuestById(5)).IsCompleted);
			// After both crafts and the reward, item 1001001 ends 4 above its starting count.
			Assert.Equal(strawberries + 4, BoardStorageManager.Instance.GetNumberInStorage(1001001));
			Assert.Contains(Server.ChangeEvents, e => e is QuestCompleteChangeEventMessage complete && complete.questId == 5);
		}
	}
}
