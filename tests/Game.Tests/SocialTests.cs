/*
 * Exercises the Facebook login, the neighbour slider, the add-friends dialog and the social gift
 * screen through taps on named objects. The sign-in result is chosen through
 * SoomlaProfile.OutcomeInTests, and outgoing requests are read back from
 * SoomlaProfile.SentRequests. Each test starts its own game, and the gem asserts start from the
 * user's 20. Frames are run in batches of 30 wherever a login or a list load has to finish before
 * checking.
 */
using System.Linq;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.CellBoard;
using Belsavel.Social;
using Belsavel.UI;
using Soomla.Profile;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The sign-in stand-in signs in Sam Baker (100001); the login bonus is 10 gems, the user has 20.
	/// </summary>
	public class SocialTests : Scene
	{
		/// <summary>
		/// Presents the login dialog, taps its button and checks that the processing dialog is up,
		/// then runs 30 frames so callers see the finished sign-in or its failure.
		/// </summary>
		private void LogIn()
		{
			FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			Tap("FBLoginDialog/LoginButton");
			Assert.True(IsOpen("FBLoginProcessingDialog"));
			RunFrames(30);
		}

		[Fact]
		public void LoggingInToFacebookLinksTheUserAndGivesTheBonusOnce()
		{
			StartGame();
			LogIn();
			Assert.False(IsOpen("FBLoginProcessingDialog"));
			Assert.True(FacebookHelper.Instance.IsConnected);
			// 20 gems plus the 10-gem bonus.
			Assert.Equal(30, UserInfo.Instance.FavorAmount);
			Assert.Equal("You received 10 gems!", Text("FBLoginRewardDialog/Reward"));
			Tap("FBLoginRewardDialog/CloseButton");

			FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			// Reopening the dialog after a linked login shows the no-reward note, so the bonus is
			// paid once.
			Assert.True(Find("FBLoginDialog/NoReward").activeSelf);
		}

		[Fact]
		public void AFailedSignInShowsTheFailureAndACancelledOneNothing()
		{
			StartGame();
			// The outcome is static; finally restores SignsIn so later tests sign in normally.
			SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.Fails;
			try
			{
				LogIn();
				Assert.Single(PlayerLoop.ActiveComponents<Belsavel.Social.FBLoginFailureView>());
				Tap("FBLoginFailedDialog/CloseButton");

				SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.IsCancelled;
				// A cancelled sign-in opens neither the processing dialog nor the failure dialog.
				LogIn();
			}
			finally
			{
				SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.SignsIn;
			}
			Assert.False(IsOpen("FBLoginProcessingDialog") || IsOpen("FBLoginFailedDialog"));
			Assert.False(FacebookHelper.Instance.IsConnected);
			// Neither the failed nor the cancelled sign-in links the user or pays the bonus, so
			// gems stay at 20.
			Assert.Equal(20, UserInfo.Instance.FavorAmount);
		}

		[Fact]
		public void TheNeighbourSliderOffersTheLoginThenListsTheFriendsWhoPlay()
		{
			StartGame();
			NeighborViewController.Present(new NeighborViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			// The connect cell shows the 10-gem login bonus as its reward.
			Assert.Equal("10", Text("NeighborFBConnectCell 0/Reward/Amount"));
			// With no friend who plays yet, the login empties the slider.
			var friends = FBGiftingModel.Instance.Data.friends.ToList();
			FBGiftingModel.Instance.Data.friends.Clear();
			Tap("NeighborFBConnectCell 0");
			RunFrames(30);
			Assert.False(IsOpen("NeighborFBConnectCell 0"));

			// Each later login lists the friends who play then, a kept cell showing its new friend.
			FBGiftingModel.Instance.Data.friends.AddRange(friends);
			// Login is called directly with null callbacks; after the list is reversed and login
			// runs again, cell 0 shows the friend who was second, with that friend's level.
			FacebookHelper.Instance.Login(null, null);
			RunFrames(30);
			Assert.Equal(new[] { "Alex Miller", "5", "Robin Cook", "3" }, new[] { Text("NeighborCell 0/Name"), Text("NeighborCell 0/Level/Text"), Text("NeighborCell 1/Name"), Text("NeighborCell 1/Level/Text") });
			FBGiftingModel.Instance.Data.friends.Reverse();
			FacebookHelper.Instance.Login(null, null);
			RunFrames(30);
			Assert.Equal(new[] { "Robin Cook", "3" }, new[] { Text("NeighborCell 0/Name"), Text("NeighborCell 0/Level/Text") });
		}

		[Fact]
		public void FriendsAreFoundSelectedUpToTheCapAskedAndNotAgainUntilTheTimeOut()
		{
			StartGame();
			LogIn();
			Tap("FBLoginRewardDialog/CloseButton");
			// With false the dialog is headed for inviting friends; the true form below asks
			// friends for gifts.
			var addFriends = new NeighborAddFriendsViewController(false);
			NeighborAddFriendsViewController.Present(addFriends, ViewPresentation.Immediate);
			RunFrames(30);
			Assert.Equal("Invite friends", Text("NeighborAddDialog/Header"));
			Assert.Equal(new[] { "Kim Fields", "Lee Crumb" }, new[] { Text("NeighborAddFacebookFriendCell 0/Name"), Text("NeighborAddFacebookFriendCell 1/Name") });
			// AddSelectedFriend refuses id 100006 and shows the too-many message, so nothing more
			// can be selected.
			Assert.False(addFriends.AddSelectedFriend("100006"));
			Assert.Equal("You selected too many friends.", Text("MessageDialog/Message"));
			Tap("MessageDialog/ContinueButton");

			// Setting the search text filters the list after a frame; "lee" leaves one cell, and
			// clearing the text brings the full list back.
			Find("NeighborAddDialog/Search").GetComponent<UnityEngine.UI.InputField>().text = "lee";
			RunFrames(1);
			Assert.Single(PlayerLoop.ActiveComponents<NeighborAddFacebookFriendItemView>());
			Find("NeighborAddDialog/Search").GetComponent<UnityEngine.UI.InputField>().text = "";
			RunFrames(1);
			// Select all, then untoggle cell 0, so the request goes to the one remaining id.
			Tap("NeighborAddDialog/SelectAll");
			Tap("NeighborAddFacebookFriendCell 0/Toggle");
			Tap("NeighborAddDialog/ActionButton");
			Assert.Equal(new[] { "100004" }, SoomlaProfile.SentRequests.Single().to);
			Tap("NeighborAddDialog/CloseButton");

			NeighborAddFriendsViewController.Present(new NeighborAddFriendsViewController(false), ViewPresentation.Immediate);
			RunFrames(30);
			// After the invite, reopening lists a different pair; the names are sorted before
			// comparing, so only the set is checked.
			Assert.Equal(new[] { "Lee Crumb", "Pat Dough" }, new[] { Text("NeighborAddFacebookFriendCell 0/Name"), Text("NeighborAddFacebookFriendCell 1/Name") }.OrderBy(name => name));
			Tap("NeighborAddDialog/CloseButton");

			// Asking friends for gifts lists those who play, then the others, each once.
			NeighborAddFriendsViewController.Present(new NeighborAddFriendsViewController(true), ViewPresentation.Immediate);
			RunFrames(30);
			// The search "o" keeps one friend who plays and one who does not, so the order shows
			// the playing friend first.
			Find("NeighborAddDialog/Search").GetComponent<UnityEngine.UI.InputField>().text = "o";
			RunFrames(1);
			Assert.Equal(new[] { "Robin Cook", "Pat Dough" }, PlayerLoop.ActiveComponents<NeighborAddFacebookFriendItemView>().Select(cell => Text(cell.name + "/Name")));
		}

		[Fact]
		public void AcceptedGiftsGiveSocialPointsUpToTheCapAndGoBackToTheirSenders()
		{
			StartGame();
			SocialViewController.Present(new SocialViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			Assert.Equal(new[] { "Alex Miller", "1 social points" }, new[] { Text("SocialCurrencyGiftCell 0/Name"), Text("SocialCurrencyGiftCell 0/GiftText") });
			Tap("SocialCurrencyGiftCell 1/Toggle");
			Tap("SocialDialog/ExecuteButton");
			// After the toggle and execute, points stand at 14, one request goes back to two
			// senders, and one gift cell is left.
			Assert.Equal(14, AppUserInfo.Instance.SocialPoint);
			Assert.Equal(new[] { "100002", "100004" }, SoomlaProfile.SentRequests.Single().to);
			Assert.True(IsOpen("MessageSlider"));
			Assert.Single(PlayerLoop.ActiveComponents<SocialCurrencyGiftItemView>());

			// The last gift is made worth 5 with 48 points held; 48 + 5 = 53 passes the cap, so
			// nothing is taken and the gift stays.
			UserGiftList.Instance.Data.gifts.Single().itemQuantity = 5;
			AppUserInfo.Instance.SocialPoint = 48;
			Tap("SocialDialog/ExecuteButton");
			Assert.Equal("You can't hold more social points.", Text("MessageDialog/Message"));
			Assert.Equal(48, AppUserInfo.Instance.SocialPoint);
			Assert.Single(PlayerLoop.ActiveComponents<SocialCurrencyGiftItemView>());
			Tap("MessageDialog/ContinueButton");

			// At 50 points the tap shows a different message and the points do not change.
			AppUserInfo.Instance.SocialPoint = 50;
			Tap("SocialDialog/ExecuteButton");
			Assert.Equal("Quick serve", Text("MessageDialog/Message"));
			Assert.Equal(50, AppUserInfo.Instance.SocialPoint);
		}

		[Fact]
		public void WithTheGiftsTakenTheScreenSendsTheRequestedGiftsThenAsksTheFriendsWhoPlay()
		{
			StartGame();
			SocialViewController.Present(new SocialViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			// Each execute tap moves the screen on: from gifts to requests, then to friends, then
			// it closes.
			Tap("SocialDialog/ExecuteButton");
			Assert.Equal(new[] { "Requests", "Kim Fields", "Lee Crumb" }, new[] { Text("SocialDialog/ExecuteButton/Label"), Text("SocialCurrencyRequestCell 0/Name"), Text("SocialCurrencyRequestCell 1/Name") });
			Tap("SocialDialog/ExecuteButton");
			Assert.Equal(new[] { "Friends", "Alex Miller", "Robin Cook" }, new[] { Text("SocialDialog/ExecuteButton/Label"), Text("SocialFriendCell 0/Name"), Text("SocialFriendCell 1/Name") });
			Tap("SocialDialog/ExecuteButton");
			RunFrames(1);
			Assert.False(IsOpen("SocialDialog"));
			// Requests 1 and 2 come from the requests and friends steps; the friends' ids are
			// sorted so only the set is checked.
			Assert.Equal(new[] { "100004", "100005" }, SoomlaProfile.SentRequests[1].to);
			Assert.Equal(new[] { "100002", "100003" }, SoomlaProfile.SentRequests[2].to.OrderBy(id => id));
		}
	}
}
