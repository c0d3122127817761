/*
 * Shows what a purchase gave and waits for the player to close it. Present queues ShowView with
 * the presentation manager. ShowView builds the dialog and points its view at this controller
 * before configuring it. The Continue button goes from the view to the controller, which hides the
 * dialog. On dismissal the controller takes ShowView off the queue, unsubscribes and then runs the
 * completion delegate.
 */
using System;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class CurrencyShopConfirmationView : MonoBehaviour, IConfigurable<CurrencyShopConfirmationViewConfig>
	{
		[SerializeField]
		private Image _itemImage;
		[SerializeField]
		private FontController _amountLabel;

		/// <summary>
		/// Set by the controller before Configure runs; Continue presses are forwarded through it.
		/// </summary>
		public CurrencyShopConfirmationViewController controller;

		public void Configure(CurrencyShopConfirmationViewConfig config)
		{
			_itemImage.AsyncLoadSprite(config.itemImagePath);
			// isFavor picks the favor or the currency sentence, and itemAmount fills its
			// placeholder.
			_amountLabel.text = string.Format(config.isFavor ? AppSharedStrings.CurrencyPurchaseFavorAmountConfirmation : AppSharedStrings.CurrencyPurchaseCurrencyAmountConfirmation, config.itemAmount);
		}

		public void OnContinuePressed()
		{
			controller.OnContinuePressed();
		}
	}

	/// <summary>
	/// Tells what a purchase gave; the delegate runs when the player closes it.
	/// </summary>
	public class CurrencyShopConfirmationViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly CurrencyShopConfirmationViewConfig _config;
		private readonly Action _onComplete;
		private Dialog _dialog;

		public CurrencyShopConfirmationViewController(string itemImagePath, int itemAmount, bool isFavor, Action onComplete)
		{
			_config = new CurrencyShopConfirmationViewConfig { itemImagePath = itemImagePath, itemAmount = itemAmount, isFavor = isFavor };
			_onComplete = onComplete;
		}

		/// <summary>
		/// ShowView is queued rather than run at once; OnViewDismiss removes the same method from
		/// the queue.
		/// </summary>
		public static void Present(CurrencyShopConfirmationViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CurrencyShopConfirmationDialog", dialog => {
				_dialog = dialog;
				var view = dialog.GetComponent<CurrencyShopConfirmationView>();
				view.controller = this;
				view.Configure(_config);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnContinuePressed()
		{
			// The completion delegate is not run here but only from OnViewDismiss, once the dialog
			// has gone.
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
			// Runs after the unsubscribe; the shop passes an empty lambda when nothing should
			// follow.
			_onComplete();
		}
	}
}
