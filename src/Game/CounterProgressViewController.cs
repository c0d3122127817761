using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class CounterProgressView : MonoBehaviour
	{
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private FontController _countLabel;
		[SerializeField]
		private FontController _fertilizeCostLabel;
		[SerializeField]
		private FontController _quickServeCostLabel;

		private ICounterProgressViewDataSource _dataSource;

		public void Configure(ICounterProgressViewDataSource dataSource)
		{
			_dataSource = dataSource;
			_thumbnail.AsyncLoadSprite(dataSource.ItemThumbnail);
			_nameLabel.text = dataSource.ItemName;
			_countLabel.text = dataSource.ItemCount.ToString();
			_fertilizeCostLabel.text = dataSource.FertilizeCost.ToString();
			_quickServeCostLabel.text = dataSource.QuickServeCost.ToString();
		}

		public void OnSellPressed()
		{
			_dataSource.OnSellTapped();
		}

		public void OnQuickservePressed()
		{
			_dataSource.OnQuickserveTapped();
		}

		public void OnDiscardPressed()
		{
			_dataSource.OnDiscardTapped();
		}
	}

	/// <summary>
	/// While a selected counter holds food: what it holds, selling it all now for gems or social
	/// points, or throwing it away. Each waits for a confirm but the quick serve for social points.
	/// </summary>
	public class CounterProgressViewController : IContextualCellViewController, ICounterProgressViewDataSource
	{
		private const string kPrefabName = "CounterProgressView";

		private CounterCellBehaviour _counter;
		private ReusableView _view;
		private bool _dismissed;

		public void Configure(MonoBehaviour cellBehaviour)
		{
			_counter = (CounterCellBehaviour)cellBehaviour;
		}

		public string ItemThumbnail
		{
			get { return _counter.GetSecondaryItem().CellBoardItem.thumbnail; }
		}

		public string ItemName
		{
			get { return _counter.GetSecondaryItem().BaseItem.name; }
		}

		public int ItemCount
		{
			get { return _counter.TotalOrderQuantity; }
		}

		public int FertilizeCost
		{
			get { return _counter.FertilizeCost(); }
		}

		public int QuickServeCost
		{
			get { return _counter.FertilizeSocialCost(); }
		}

		public void Present()
		{
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>(kPrefabName, view => {
				if (_dismissed)
				{
					return;
				}
				_view = view;
				view.GetComponent<CounterProgressView>().Configure(this);
				view.Show();
			});
		}

		public void Dismiss()
		{
			_dismissed = true;
			if (_view != null)
			{
				_view.Hide();
				_view = null;
			}
		}

		public void OnSellTapped()
		{
			CounterConfirmQuickSellViewController.Present(new CounterConfirmQuickSellViewController(_counter), ViewPresentation.Immediate);
		}

		public void OnQuickserveTapped()
		{
			_counter.FertilizeSocial();
		}

		public void OnDiscardTapped()
		{
			CounterConfirmDiscardViewController.Present(new CounterConfirmDiscardViewController(_counter), ViewPresentation.Immediate);
		}
	}

	public class CounterConfirmView : MonoBehaviour
	{
		[SerializeField]
		private Image _thumbnail;
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private FontController _countLabel;
		[SerializeField]
		private FontController _rewardLabel;
		[SerializeField]
		private FontController _favorCostLabel;
		[SerializeField]
		private FontController _socialCostLabel;

		public CounterConfirmQuickSellViewController quickSellController;
		public CounterConfirmDiscardViewController discardController;

		public void Configure(ICounterConfirmDiscardViewDataSource dataSource)
		{
			_thumbnail.AsyncLoadSprite(dataSource.ItemThumbnail);
			_nameLabel.text = dataSource.ItemName;
			_countLabel.text = dataSource.ItemCount.ToString();
		}

		public void Configure(ICounterConfirmQuickSellViewDataSource dataSource)
		{
			_thumbnail.AsyncLoadSprite(dataSource.ItemThumbnail);
			_nameLabel.text = dataSource.ItemName;
			_countLabel.text = dataSource.ItemCount.ToString();
			_rewardLabel.text = dataSource.ItemRewardValue.ToString();
			_favorCostLabel.text = dataSource.ItemFavorCost.ToString();
			_socialCostLabel.text = dataSource.ItemSocialCost.ToString();
		}

		public void OnSellForGemsPressed()
		{
			quickSellController.SellForGems();
		}

		public void OnSellForSocialPointsPressed()
		{
			quickSellController.SellForSocialPoints();
		}

		public void OnDiscardPressed()
		{
			discardController.Discard();
		}
	}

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
				view.Configure((ICounterConfirmQuickSellViewDataSource)this);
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
			var missing = _counter.FertilizeCurrencyMissing;
			if (missing > 0)
			{
				NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(missing), ViewPresentation.Immediate);
			}
		}

		public void SellForSocialPoints()
		{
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

	/// <summary>
	/// Asks before a counter's food is thrown away.
	/// </summary>
	public class CounterConfirmDiscardViewController : IViewEventSubscriber, IViewDismissSubscriber, ICounterConfirmDiscardViewDataSource
	{
		private readonly CounterCellBehaviour _counter;
		private Dialog _dialog;

		public CounterConfirmDiscardViewController(CounterCellBehaviour counter)
		{
			_counter = counter;
		}

		public string ItemThumbnail { get { return _counter.GetSecondaryItem().CellBoardItem.thumbnail; } }

		public string ItemName { get { return _counter.GetSecondaryItem().BaseItem.name; } }

		public int ItemCount { get { return _counter.TotalOrderQuantity; } }

		public static void Present(CounterConfirmDiscardViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("CounterConfirmDiscardDialog", dialog => {
				_dialog = dialog;
				var view = dialog.GetComponent<CounterConfirmView>();
				view.discardController = this;
				view.Configure((ICounterConfirmDiscardViewDataSource)this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void Discard()
		{
			_counter.Discard();
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
