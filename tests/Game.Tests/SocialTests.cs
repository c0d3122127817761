using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Social;
using Belsavel.UI;
using Soomla.Profile;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The sign-in stand-in signs in Sam Baker (100001); the login bonus is 10 gems, the user has 20.
	/// </summary>
	public class SocialTests : Scene
	{
		private static string Text(string path)
		{
			return Find(path).GetComponent<FontController>().text;
		}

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
			Assert.Equal(30, UserInfo.Instance.FavorAmount);
			Assert.Equal("You received 10 gems!", Text("FBLoginRewardDialog/Reward"));
			Tap("FBLoginRewardDialog/CloseButton");

			FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
			RunFrames(1);
			Assert.True(Find("FBLoginDialog/NoReward").activeSelf);
		}

		[Fact]
		public void AFailedSignInShowsTheFailureAndACancelledOneNothing()
		{
			StartGame();
			SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.Fails;
			try
			{
				LogIn();
				Assert.True(IsOpen("FBLoginFailedDialog"));
				Tap("FBLoginFailedDialog/CloseButton");

				SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.IsCancelled;
				LogIn();
			}
			finally
			{
				SoomlaProfile.OutcomeInTests = SoomlaProfile.Outcome.SignsIn;
			}
			Assert.False(IsOpen("FBLoginProcessingDialog") || IsOpen("FBLoginFailedDialog"));
			Assert.False(FacebookHelper.Instance.IsConnected);
			Assert.Equal(20, UserInfo.Instance.FavorAmount);
		}
	}
}
