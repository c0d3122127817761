/*
 * Fills a counter confirm dialog and forwards its buttons to the controller that set itself on the
 * view. The two Configure overloads are chosen by data source type. The discard one sets
 * thumbnail, name and count, and the quick sell one adds reward, gem cost and social cost.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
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

		/// <summary>
		/// Set by the quick sell controller's ShowView before Configure. The discard controller
		/// sets only discardController, so each button works only in its own dialog.
		/// </summary>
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
}
