/*
 * Tests dialogs, sliders and small UI behaviours: the queue of server notices after start,
 * purchases in the value pack and currency shops, URL actions checked through the log, background
 * views waiting behind a processing view, and two timed components run by frames.
 * AppStore.Store.PaysInTests is switched on only inside try/finally, so a purchase completes just
 * for that one tap. Most tests start the game, while the ones on view queueing and timing build
 * their own objects instead.
 */
using System.Linq;
using Belsavel.Core;
using Belsavel.DisplayNotice;
using Belsavel.Game;
using Belsavel.Game.UI;
using Belsavel.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ViewTests : Scene
	{
		[Fact]
		public void ServerNoticesShowOneAfterAnotherAndTheirButtonsAct()
		{
			StartGame();
			RunFrames(1);
			// The quest dialogs come first and are closed so the notices behind them can show.
			Tap("QuestIntroDialog/CloseButton");
			Tap("QuestDialog/CloseButton");
			Assert.Equal("Welcome", Find("MandatoryNoticeDialog/Header").GetComponent<FontController>().text);
			// Notices show one at a time: the item notice waits while the mandatory one is up.
			Assert.False(IsOpen("DynamicItemNoticeDialog"));

			// Escape does not close a mandatory notice.
			Input.PressKey(KeyCode.Escape);
			RunFrames(1);
			Assert.True(IsOpen("MandatoryNoticeDialog"));

			// Each notice's button leads to the next one: the value pack, then the item notice,
			// then the login offer.
			Tap("MandatoryNoticeDialog/Button");
			Assert.False(IsOpen("MandatoryNoticeDialog"));
			Assert.Equal("50%", Find("ValuePackDialog/Discount").GetComponent<FontController>().text);
			Tap("ValuePackDialog/CloseButton");
			Assert.Equal("Great!", Find("DynamicItemNoticeDialog/Button/Label").GetComponent<FontController>().text);
			Tap("DynamicItemNoticeDialog/Button");
			Assert.False(IsOpen("DynamicItemNoticeDialog"));
			Assert.Equal("Log in to get 10 gems!", Find("FBLoginDialog/Reward/Info").GetComponent<FontController>().text);
			Tap("FBLoginDialog/CloseButton");
		}

		/// <summary>
		/// The value pack sells its first three items, half off, through the store stand-in.
		/// </summary>
		[Fact]
		public void TheValuePackIsBoughtThroughTheStoreWhichTakesNoPaymentOutsideATest()
		{
			StartGame();
			var pack = new ValuePackViewController();
			pack.SetNoticeMessage(new BundlePackNoticeMessage());
			pack.Present(ViewPresentation.Immediate);
			RunFrames(1);
			// The labels are read in order: original price, price, then saving.
			Assert.Equal(new[] { "$9.99", "$4.99", "Save USD5" }, new[] { "OriginalPrice", "BuyButton/Price", "Saving" }.Select(label => Find("ValuePackDialog/" + label).GetComponent<FontController>().text));
			Assert.Equal(3, PlayerLoop.ActiveComponents<ValuePackItemView>().Count());

			Tap("ValuePackDialog/BuyButton");
			// Outside PaysInTests the store takes no payment, the message names the product id,
			// and the pack stays open.
			Assert.Equal("The store took no payment for com.belsavel.valuepack.starter.", Find("MessageDialog/Message").GetComponent<FontController>().text);
			Tap("MessageDialog/ContinueButton");
			Assert.True(IsOpen("ValuePackDialog"));

			AppStore.Store.PaysInTests = true;
			try
			{
				Tap("ValuePackDialog/BuyButton");
			}
			finally
			{
				AppStore.Store.PaysInTests = false;
			}
			Assert.Equal("Thank you for your purchase!", Find("MessageDialog/Message").GetComponent<FontController>().text);
			RunFrames(1);
			// After the paid buy, the thank-you message shows and the pack closes one frame later.
			Assert.False(IsOpen("ValuePackDialog"));
		}

		[Fact]
		public void TheCurrencyShopsListTheirPacksCheapestFirstAndConfirmABoughtOne()
		{
			StartGame();
			CurrencyShopViewController.Present(new CurrencyShopViewController(false), ViewPresentation.Immediate);
			RunFrames(1);
			// false opens the coin store; true, below, opens the gem store with its three packs
			// listed cheapest first.
			Assert.Equal(new[] { "Coin Store", "Bag of coins" }, new[] { "CurrencyShopDialog/Header", "CurrencyShopGemCell 0/Name" }.Select(label => Find(label).GetComponent<FontController>().text));
			Tap("CurrencyShopDialog/CloseButton");

			CurrencyShopViewController.Present(new CurrencyShopViewController(true), ViewPresentation.Immediate);
			RunFrames(1);
			Assert.Equal(new[] { "Handful of gems", "Pouch of gems", "Chest of gems" }, PlayerLoop.ActiveComponents<FontController>().Where(label => label.name == "Name").Select(label => label.text));
			// The first pack, tapped outside PaysInTests, adds no gems.
			Tap("CurrencyShopGemCell 0/BuyButton");
			Assert.Equal("The store took no payment for com.belsavel.gems.small.", Find("MessageDialog/Message").GetComponent<FontController>().text);
			Tap("MessageDialog/ContinueButton");
			AppStore.Store.PaysInTests = true;
			try
			{
				Tap("CurrencyShopGemCell 1/BuyButton");
			}
			finally
			{
				AppStore.Store.PaysInTests = false;
			}
			// 20 gems plus the 110 from the second pack.
			Assert.Equal(130, UserInfo.Instance.FavorAmount);
			Assert.Equal("You received 110 gems!", Find("CurrencyShopConfirmationDialog/Amount").GetComponent<FontController>().text);
		}

		[Fact]
		public void ANoticeThatGoesToAUrlOpensItAndStays()
		{
			StartGame();
			var notice = new MandatoryNoticeViewController();
			// A goToUrl action opens the address after the prefix and leaves the notice open.
			notice.SetNoticeMessage(new MandatoryNoticeMessage { displayNotice = new DisplayNoticeMessage { action = "goToUrl:http://www.studio.example/update" }, buttonText = "Update" });
			notice.Present(ViewPresentation.Immediate);

			Tap("MandatoryNoticeDialog/Button");

			Assert.Contains("OpenURL http://www.studio.example/update", Log.ToString());
			Assert.True(IsOpen("MandatoryNoticeDialog"));
		}

		[Fact]
		public void AMessageDialogAsksBeforeItActsAndTheBackButtonCancels()
		{
			StartGame();
			var faq = new GameObject("Settings").AddComponent<FAQView>();

			// Each URL opener asks first in a message dialog; Continue opens the terms address,
			// which is checked in the log.
			faq.OpenTOSURL();
			Assert.Equal("Continue", Find("MessageDialog/ContinueButton/Label").GetComponent<FontController>().text);
			Tap("MessageDialog/ContinueButton");
			Assert.Contains("OpenURL http://www.studio.example/terms", Log.ToString());
			Assert.False(IsOpen("MessageDialog"));

			faq.OpenPrivacyURL();
			// Escape cancels the privacy link, and nothing about it is logged.
			Input.PressKey(KeyCode.Escape);
			RunFrames(1);
			Assert.False(IsOpen("MessageDialog"));
			Assert.DoesNotContain("privacy", Log.ToString());
		}

		[Fact]
		public void BackgroundViewsWaitTheirTurnWhileImmediateOnesShowAtOnce()
		{
			// With no StartGame, the main ViewManager is set by hand.
			ViewManagerRegistry.MainViewManager = new GameObject("MainCanvas").AddComponent<ViewManager>();
			ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"));
			// Background views queue behind the processing view and show only after it is
			// dismissed, in the order they were presented.
			MessageViewController.Present(new MessageViewController("First", "one"), ViewPresentation.Background);
			MessageViewController.Present(new MessageViewController("Second", "two"), ViewPresentation.Background);
			RunFrames(1);

			Assert.True(IsOpen("ProcessingViewDialog"));
			Assert.False(IsOpen("MessageDialog"));
			ProcessingViewController.Dismiss();
			RunFrames(1);
			Assert.Equal("First", Find("MessageDialog/Title").GetComponent<FontController>().text);
			Tap("MessageDialog/ContinueButton");
			Assert.Equal("Second", Find("MessageDialog/Title").GetComponent<FontController>().text);
		}

		[Fact]
		public void SlidersShowTheirMessageAndCloseOrActOnATap()
		{
			StartGame();
			bool acted = false;

			MessageSliderViewController.Present(new MessageSliderViewController("Fresh bread!", "icon_bread.png"), ViewPresentation.Immediate);
			var slider = Find("MessageSlider");
			// The slider's image is the sprite whose name was passed in.
			Assert.Equal("icon_bread.png", Find("MessageSlider/Image").GetComponent<UnityEngine.UI.Image>().sprite.name);
			Tap("MessageSlider/CloseButton");
			Assert.False(slider.activeSelf);
			// A second slider reuses the same object and accepts a null image.
			MessageSliderViewController.Present(new MessageSliderViewController("More bread!", null), ViewPresentation.Immediate);
			Assert.Same(slider, Find("MessageSlider"));
			Assert.Equal("More bread!", Find("MessageSlider/Message").GetComponent<FontController>().text);

			// The action button runs the callback and closes the slider.
			MessageActionSliderViewController.Present(new MessageActionSliderViewController("Visit the grocer", null, () => acted = true, "Go"), ViewPresentation.Immediate);
			Tap("MessageActionSlider/ActionButton");
			Assert.True(acted);
			Assert.False(IsOpen("MessageActionSlider"));
		}

		[Fact]
		public void TheComingSoonDialogClosesOnATap()
		{
			StartGame();
			SocialComingSoonViewController.Present(new SocialComingSoonViewController(), ViewPresentation.Immediate);
			Assert.True(IsOpen("Snapshot"));

			Tap("SocialComingSoonDialog/CloseButton");

			Assert.False(IsOpen("SocialComingSoonDialog"));
		}

		[Fact]
		public void ScoreEffectCountsUpToTheScore()
		{
			var score = new GameObject("Score").AddComponent<ScoreEffect>();
			RunFrames(1);
			Assert.Equal("0", score.GetComponent<FontController>().text);

			// After 10 frames the count is partway, between 1 and 1499; after 600 more it rests at
			// 1500, shown with a thousands comma.
			score.AddScore(1500f);
			RunFrames(10);
			int shown = int.Parse(score.GetComponent<FontController>().text.Replace(",", ""));
			Assert.InRange(shown, 1, 1499);
			RunFrames(600);

			Assert.Equal("1,500", score.GetComponent<FontController>().text);
		}

		[Fact]
		public void DismissViewAfterDelayHidesItsViewOnceTheDelayHasPassed()
		{
			var view = new GameObject("Toast");
			var dialog = view.AddComponent<Belsavel.Dialog>();
			// The view is still shown at 80 frames and hidden by 100.
			view.AddComponent<DismissViewAfterDelay>();
			dialog.Show();

			RunFrames(80);
			Assert.True(view.activeSelf);
			RunFrames(20);

			Assert.False(view.activeSelf);
		}
	}
}
