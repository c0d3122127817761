/*
 * A contextual panel for a counter holding food, and the view behind it. The controller is
 * configured with the counter cell. Present then reuses or creates the view and hands itself over
 * as data source; the view fills its labels once and sends its three buttons back. Sell and
 * discard open their confirm dialogs, while quick serve spends social points straight away.
 * Dismiss sets a flag so a view arriving after it is never shown.
 */
using Belsavel.Core;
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

		/// <summary>
		/// Kept from Configure so the button handlers can call back; they need Configure to have
		/// run first.
		/// </summary>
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
			// The cast throws if the cell behaviour is not a CounterCellBehaviour.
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
			// The counter's social fertilize cost, the same value the quick sell dialog shows as
			// its social cost.
			get { return _counter.FertilizeSocialCost(); }
		}

		public void Present()
		{
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>(kPrefabName, view => {
				// The view may arrive after Dismiss. Showing it then would leave it out of _view
				// and out of Dismiss's reach.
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
				// Cleared so a second Dismiss does not hide the view again.
				_view = null;
			}
		}

		public void OnSellTapped()
		{
			CounterConfirmQuickSellViewController.Present(new CounterConfirmQuickSellViewController(_counter), ViewPresentation.Immediate);
		}

		public void OnQuickserveTapped()
		{
			// No confirm and no check of the result: a failed FertilizeSocial leaves the panel as
			// it was.
			_counter.FertilizeSocial();
		}

		public void OnDiscardTapped()
		{
			CounterConfirmDiscardViewController.Present(new CounterConfirmDiscardViewController(_counter), ViewPresentation.Immediate);
		}
	}
}
