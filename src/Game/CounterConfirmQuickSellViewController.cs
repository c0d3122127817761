/*
 * A confirm dialog for selling a counter's food at once, built the same way as the discard
 * confirm. ShowView points the view's quickSellController here and fills it from the counter's
 * reward and its gem and social costs. SellForGems closes the dialog when the counter's Fertilize
 * succeeds. Otherwise a positive FertilizeCurrencyMissing opens the gem offer and the dialog
 * stays. SellForSocialPoints closes only when FertilizeSocial succeeds.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Asks before a counter's food is sold at once: for gems, with the gem offer when they are
	/// short, or for social points.
	/// </summary>
	public class CounterConfirmQuickSellViewController : IViewEventSubscriber, IViewDismissSubscriber, ICounterConfirmQuickSellViewDataSource
	{
		private readonly CounterCellBehaviour _counter;
		private Dialog _dialog;

		public CounterConfirmQuickSellViewController(CounterCellBehaviour counter)
		{
			_counter = counter;
		}

		public string ItemThumbnail { get { return _counter.GetSecondaryItem().CellBoardItem.thumbnail; } }

		public string ItemName { get { return _counter.GetSecondaryItem().BaseItem.name; } }

		/// <summary>
		/// The income the counter gives for serving its quantity, shown as the reward.
		/// </summary>
		public int ItemRewardValue { get { return _counter.IncomeFromServingQuantity(); } }

		public int ItemCount { get { return _counter.TotalOrderQuantity; } }

		public int ItemSocialCost { get { return _counter.FertilizeSocialCost(); } }

		public int ItemFavorCost { get { return _counter.FertilizeCost(); } }

		public static void Present(CounterConfirmQuickSellViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CounterConfirmQuickSellDialog", dialog => {
				_dialog = dialog;
				var view = dialog.GetComponent<CounterConfirmView>();
				view.quickSellController = this;
				view.Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void SellForGems()
		{
			if (_counter.Fertilize())
			{
				_dialog.Hide();
				return;
			}
			// Fertilize can fail for other reasons than gems. Only a positive shortfall, such as 5
			// gems missing, opens the offer; any other failure leaves the dialog open with no
			// message.
			var missing = _counter.FertilizeCurrencyMissing;
			if (missing > 0)
			{
				NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(missing), ViewPresentation.Immediate);
			}
		}

		public void SellForSocialPoints()
		{
			// A failure leaves the dialog open without a message.
			if (_counter.FertilizeSocial())
			{
				_dialog.Hide();
			}
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
