/*
 * Checks the HUD's labels against the user's values and its buttons against the screens they open.
 * Each test taps hierarchy paths after StartGame, then checks labels, which views are open and the
 * log. CloseTheStartsDialogs clears the start's dialogs so that later taps reach the HUD.
 */
using Belsavel.Core;
using Belsavel.Core.GameContext;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The user is at level 3 with 120 of the 125 experience of level 4 (100 reached level 3), 500
	/// coins, 20 gems and 12 of 50 social points; the currency shops open at level 2. The Winter Fair
	/// quest is featured for a limited time, and the Facebook login offers its bonus on the HUD.
	/// </summary>
	public class HUDTests : Scene
	{
		/// <summary>
		/// Closes the dialogs the start shows, the Facebook login last; Tap throws if any of the
		/// six is missing.
		/// </summary>
		private void CloseTheStartsDialogs()
		{
			Tap("QuestIntroDialog/CloseButton");
			Tap("QuestDialog/CloseButton");
			Tap("MandatoryNoticeDialog/Button");
			Tap("ValuePackDialog/CloseButton");
			Tap("DynamicItemNoticeDialog/Button");
			Tap("FBLoginDialog/CloseButton");
		}

		[Fact]
		public void TheHUDShowsThePlayersValuesAndEachChangeOnScreen()
		{
			StartGame();
			RunFrames(1);
			// Experience shows as the share of the level: (120 − 100) / (125 − 100) = 80%.
			Assert.Equal(new[] { "500", "20", "3", "80%", "12/50" }, new[] { Text("HUDRootView/Cash"), Text("HUDRootView/Gems"), Text("HUDRootView/Level"), Text("Level/Experience"), Text("HUDRootView/SocialPoints") });
			CurrencyManager.Instance.AddCurrency(15, CurrencyManager.CurrencyType.CASH);
			CurrencyManager.Instance.SpendCurrency(5, CurrencyManager.CurrencyType.FAVORPOINTS);
			// Ten more experience takes 120 to 130, past 125, so the level reads 4; 15 more coins
			// give 515, and spending 5 gems leaves 15.
			UserInfo.Instance.AddExperience(10);
			AppUserInfo.Instance.SocialPoint = 14;
			Assert.Equal(new[] { "515", "15", "4", "14/50" }, new[] { Text("HUDRootView/Cash"), Text("HUDRootView/Gems"), Text("HUDRootView/Level"), Text("HUDRootView/SocialPoints") });
			Assert.True(IsOpen("ConnectReward"));
			// After 61 s of frames the value pack's timer label has changed.
			var timer = Text("ValuePackButton/Timer");
			RunFrames(30 * 61);
			Assert.NotEqual(timer, Text("ValuePackButton/Timer"));

			HUDViewController.Hide();
			Assert.False(IsOpen("HUDRootView"));
			HUDViewController.Unhide();
			Assert.True(IsOpen("HUDRootView"));
		}

		[Fact]
		public void TheHUDHiddenBehindADialogTakesNoTaps()
		{
			StartGame();
			RunFrames(1);
			CloseTheStartsDialogs();
			// The login dialog now covers the HUD, so taps on the quest button and the gems open
			// nothing until the dialog closes.
			FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
			RunFrames(1);

			Tap("Buttons/QuestButton");
			Tap("HUDRootView/Gems");
			Assert.False(IsOpen("QuestDialog") || IsOpen("CurrencyShopDialog"));
			Tap("FBLoginDialog/CloseButton");
			Tap("HUDRootView/Gems");
			Assert.True(IsOpen("CurrencyShopDialog"));
		}

		[Fact]
		public void TheHUDsButtonsOpenTheirScreensAndTheBackKeyAsksToQuit()
		{
			StartGame();
			RunFrames(1);
			CloseTheStartsDialogs();
			Assert.False(IsOpen("Arrow"));
			// Adding a cell at (5, 4) makes the Arrow view appear.
			Belsavel.CellBoard.BoardManager.Instance.AddCell(new AppCellInfoMessage { baseCell = new Belsavel.CellBoard.CellMessage { cellId = 30, itemId = 4002001, x = 5, y = 4 } });
			Assert.True(IsOpen("Arrow"));
			Tap("Buttons/QuestButton");
			Assert.True(IsOpen("QuestDialog"));
			Tap("QuestDialog/CloseButton");
			Tap("Buttons/FeaturedButton");
			Assert.True(IsOpen("QuestDialog"));
			Tap("QuestDialog/CloseButton");
			Tap("Buttons/SocialButton");
			Assert.True(IsOpen("FBLoginDialog"));
			Tap("FBLoginDialog/CloseButton");
			Tap("Buttons/SettingsButton");
			// The help button asks first, and only after Continue is the help page opened, which
			// shows as OpenURL in the log.
			Tap("SettingsDialog/HelpButton");
			Tap("MessageDialog/ContinueButton");
			Assert.Contains("OpenURL http://www.studio.example/help", Log.ToString());
			Tap("SettingsDialog/CloseButton");
			Tap("Buttons/NeighborsButton");
			Assert.True(IsOpen("SocialComingSoonDialog"));
			Tap("SocialComingSoonDialog/CloseButton");
			Tap("Buttons/ValuePackButton");
			Assert.True(IsOpen("ValuePackDialog"));
			Tap("ValuePackDialog/CloseButton");

			// At level 1, below the level 2 the currency shops need, tapping the coins shows the
			// lock message.
			UserInfo.Instance.Load(new UserInfoMessage { level = 1, cash = 500 });
			Tap("HUDRootView/Cash");
			Assert.Equal("Coin Store unlocks at level 2.", Text("MessageDialog/Message"));
			Tap("MessageDialog/ContinueButton");

			// While the shop slider is open the HUD's button group is not interactable, and
			// closing the slider restores it.
			Tap("Buttons/ShopButton");
			Assert.True(IsOpen("ShopSlider"));
			Assert.False(Find("HUDRootView/Buttons").GetComponent<CanvasGroup>().interactable);
			Tap("ShopSlider/CloseButton");
			Assert.True(Find("HUDRootView/Buttons").GetComponent<CanvasGroup>().interactable);

			// Escape is the back key: it asks to leave, and Continue quits, which is logged as
			// Application.Quit.
			Input.PressKey(KeyCode.Escape);
			RunFrames(1);
			Assert.Equal("Leave the bakery?", Text("MessageDialog/Title"));
			Tap("MessageDialog/ContinueButton");
			Assert.Contains("Application.Quit", Log.ToString());
		}
	}
}
