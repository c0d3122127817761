/*
 * Shows the progress panel of a selected cooking cell. The controller reads the craft's name, time
 * left and speed-up costs from the cell. The view is fetched by prefab name from the main view
 * manager, shows those values, and routes its buttons back to the controller. Present must follow
 * Configure, since every getter reads the cell. Dismiss may come before the view has loaded.
 */
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Crafting
{
	public class CraftingProgressView : MonoBehaviour
	{
		[SerializeField]
		private FontController _nameLabel;
		[SerializeField]
		private CountdownLabel _timeLabel;
		[SerializeField]
		private FontController _speedUpCostLabel;
		[SerializeField]
		private FontController _socialSpeedUpCostLabel;
		[SerializeField]
		private Button _socialSpeedUpButton;

		private CraftingProgressViewController _controller;

		public void Configure(CraftingProgressViewController controller)
		{
			_controller = controller;
			_nameLabel.text = controller.CraftName;
			// With a null format and null complete text, the label shows the bare minutes and
			// seconds and calls nothing at zero.
			_timeLabel.SetupCountdown(controller.CraftTimeRemaining, null, null, null);
			_timeLabel.RestartCountdown();
			// Fills the cost labels at once instead of waiting for the next frame.
			Update();
		}

		/// <summary>
		/// The speed-up costs follow the time left, as the countdown does.
		/// </summary>
		private void Update()
		{
			// Unity may call Update before Configure, when there is no controller yet.
			if (_controller == null)
			{
				return;
			}
			_speedUpCostLabel.text = _controller.SpeedUpCost.ToString();
			_socialSpeedUpCostLabel.text = _controller.SocialSpeedUpCost.ToString();
			_socialSpeedUpButton.interactable = _controller.CanAffordSocialSpeedUp;
		}

		public void OnSpeedUpPressed()
		{
			_controller.SpeedUp();
		}

		public void OnSocialSpeedUpPressed()
		{
			_controller.SocialSpeedUp();
		}
	}

	/// <summary>
	/// While a selected appliance cooks: what it cooks, the time left, and finishing it now for gems
	/// or for social points.
	/// </summary>
	public class CraftingProgressViewController : IContextualCellViewController
	{
		private const string kPrefabName = "CraftingProgressView";

		private CookingCellBehaviour _cell;
		private ReusableView _view;
		private bool _dismissed;

		public void Configure(MonoBehaviour cellBehaviour)
		{
			_cell = (CookingCellBehaviour)cellBehaviour;
		}

		public string CraftName
		{
			get { return DiscoveryManager.Instance.CraftLearnedByDiscovery(_cell.Cell.CellInfo.BaseCell.craftId).Name; }
		}

		public int CraftTimeRemaining
		{
			get { return _cell.CraftTimeRemaining; }
		}

		public int SpeedUpCost
		{
			get { return _cell.FertilizeCost; }
		}

		public int SocialSpeedUpCost
		{
			get { return _cell.FertilizeSocialCost; }
		}

		public bool CanAffordSocialSpeedUp
		{
			get { return AppUserInfo.Instance.SocialPoint >= SocialSpeedUpCost; }
		}

		public void Present()
		{
			ViewManagerRegistry.MainViewManager.ReuseOrCreate<ReusableView>(kPrefabName, view => {
				// The view may arrive after Dismiss; it is then neither kept nor shown, so a
				// dismissed panel never appears.
				if (_dismissed)
				{
					return;
				}
				_view = view;
				view.GetComponent<CraftingProgressView>().Configure(this);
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

		/// <summary>
		/// Without the gems, the gem offer shows with what is missing.
		/// </summary>
		public void SpeedUp()
		{
			// The cost is read before Fertilize is tried, so the missing amount below is measured
			// against that price.
			var cost = SpeedUpCost;
			if (!_cell.Fertilize())
			{
				var missing = CurrencyManager.Instance.CurrencyMissing(cost, CurrencyManager.CurrencyType.FAVORPOINTS);
				// Missing is 0 when the user had enough gems, as when Fertilize failed for another
				// reason; then no offer shows.
				if (missing > 0)
				{
					NotEnoughGemsViewController.Present(new NotEnoughGemsViewController(missing), ViewPresentation.Immediate);
				}
			}
		}

		public void SocialSpeedUp()
		{
			_cell.FertilizeSocial();
		}
	}
}
