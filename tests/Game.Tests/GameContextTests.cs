/*
 * Game context tests check what the content loaded at start gives the rest of the game: constants,
 * level schedules, notices, social points kept as a stored item, the queue that sends change
 * events to the server, and weight-based decoration node draws. The last test runs without
 * StartGame and checks that the models then read as empty.
 */
using System.Linq;
using Belsavel.CellBoard;
using Belsavel.Core;
using Belsavel.Core.ChangeEvents;
using Belsavel.DecorationNodes;
using Belsavel.DisplayNotice;
using Belsavel.Game;
using Belsavel.Game.ChangeEvents;
using Xunit;

namespace Game.Tests
{
	public class GameContextTests : Scene
	{
		[Fact]
		public void ConstantsAndSchedulesComeFromTheServersContent()
		{
			StartGame();

			Assert.Equal(50, AppConstants.Instance.SocialPointsCap);
			Assert.Equal(3, UserInfo.Instance.Level);
			// The eating time schedule gives 20 at level 3, the user's level, and 15 at level 7.
			Assert.Equal(20, AppConstants.Instance.EatingTimeSchedule.GetCurrentValue(UserInfo.Instance.Level));
			Assert.Equal(15, AppConstants.Instance.EatingTimeSchedule.GetCurrentValue(7));
			Assert.Equal(2, AppConstants.Instance.FacebookMaximumRequests);
			Assert.Equal(4, DisplayNotices.Instance.Notices.OfType<INoticeMessage>().Count());
		}

		[Fact]
		public void AScheduleIsCachedUntilTheGameContextUpdates()
		{
			StartGame();
			var schedule = AppConstants.Instance.MaxAvatarsOnBoardSchedule;
			// Reading the schedule twice gives the same object, until a new login replaces it.
			Assert.Same(schedule, AppConstants.Instance.MaxAvatarsOnBoardSchedule);

			GameContextController.Instance.Login();
			RunFrames(1);

			Assert.NotSame(schedule, AppConstants.Instance.MaxAvatarsOnBoardSchedule);
			// The new login refills the order board, whose ticket request then ends.
			RunFrames(10);
			// Log.ToString() is the failure message, so the log is printed if the dialog is still
			// open.
			Assert.False(IsOpen("ProcessingViewDialog"), Log.ToString());
		}

		[Fact]
		public void SocialPointsAreTheStoredCountOfTheirItem()
		{
			StartGame();
			int changes = 0;
			AppUserInfo.OnAppUserInfoChanged += () => changes++;

			AppUserInfo.Instance.SocialPoint = 15;
			Assert.Equal(15, BoardStorageManager.Instance.GetNumberInStorage(8000001));
			AppUserInfo.Instance.SocialPoint = 7;
			Assert.Equal(7, AppUserInfo.Instance.SocialPoint);
			AppUserInfo.Instance.SocialPoint = 7;

			// Two notices: setting 15 and then 7 change the value, but setting 7 a second time
			// does not.
			Assert.Equal(2, changes);
		}

		[Fact]
		public void ChangeEventsReachTheServerInOrderWithTheirFields()
		{
			StartGame();
			RunFrames(1);
			var sent = Server.ChangeEvents.Count;

			ChangeEventController.Instance.AddChangeEvent(new FastSimulationChangeEventMessage(120, 4, 3600, true));
			ChangeEventController.Instance.AddChangeEvent(new FertilizeCookingCraftChangeEventMessage(42, 3));
			// Both events are still queued here. They reach the server on the next frame, in the
			// order they were added.
			Assert.Equal(sent, Server.ChangeEvents.Count);
			RunFrames(1);

			var fastSimulation = Assert.IsType<FastSimulationChangeEventMessage>(Server.ChangeEvents[sent]);
			Assert.Equal(120, fastSimulation.cashEarned);
			Assert.Equal(4, fastSimulation.peopleServed);
			Assert.True(fastSimulation.fromLogin);
			// A fertilize event arrives wrapped in a CellChangeEvent that carries cell id 42,
			// while the fast simulation message arrives as itself.
			var cellEvent = Assert.IsType<CellChangeEvent>(Server.ChangeEvents[sent + 1]);
			Assert.Equal(42UL, cellEvent.cellChangeEventMessage.cellId);
			Assert.Equal(nameof(FertilizeCookingCraftChangeEventMessage), cellEvent.changeEvent.key);
		}

		[Fact]
		public void ADecorationNodeIsDrawnByWeight()
		{
			StartGame();
			var drawn = Enumerable.Range(0, 400).Select(seed => DecorationNodeTypeList.Instance.GetRandomNodeIdForNodeType("tree", (ulong)seed)).ToList();
			var flowers = Enumerable.Range(0, 100).Select(seed => DecorationNodeTypeList.Instance.GetRandomNodeIdForNodeType("flowers", (ulong)seed));

			// Node 102 is drawn 250 to 350 times out of 400, only 101 and 102 ever appear, and
			// flowers never give 202.
			Assert.InRange(drawn.Count(id => id == 102), 250, 350);
			Assert.Equal(400, drawn.Count(id => id == 101 || id == 102));
			Assert.DoesNotContain(202, flowers);
			// The same seed gives the same node, and an unknown type gives null.
			Assert.Equal(drawn[7], DecorationNodeTypeList.Instance.GetRandomNodeIdForNodeType("tree", 7));
			Assert.Null(DecorationNodeTypeList.Instance.GetRandomNodeIdForNodeType("fountain", 7));
		}

		[Fact]
		public void AModelThatTheServerDidNotSendReadsAsEmpty()
		{
			// Without StartGame nothing came from the server: notices are empty, draws give null
			// and the social points item counts 0.
			Assert.False(DisplayNotices.IsAvailable());
			Assert.Empty(DisplayNotices.Instance.Notices);
			Assert.Null(DecorationNodeTypeList.Instance.GetRandomNodeIdForNodeType("tree", 1));
			Assert.Equal(0, BoardStorageManager.Instance.GetNumberInStorage(8000001));
		}
	}
}
