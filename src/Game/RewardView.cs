/*
 * Fills a reward cell's amount label, image and info label from a config. Any of the three that
 * the prefab leaves unassigned is skipped, so a layout can omit one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Game {
	public class RewardView : MonoBehaviour, IConfigurable<RewardViewConfig>, ICollectionViewElement
	{
		#region Public Methods
		public void Configure(RewardViewConfig config) {
			if (_amountLabel != null) {
				_amountLabel.text = config.rewardAmountText;
			}
			if (_rewardImage != null) {
				_rewardImage.AsyncLoadSprite(config.rewardImageURL);
			}
			if (_rewardInfoLabel != null) {
				_rewardInfoLabel.text = config.rewardInfoText;
			}
		}
		#endregion
		
		#region Private Fields
		[SerializeField] FontController _amountLabel;
		[SerializeField] Image _rewardImage;
		[SerializeField] FontController _rewardInfoLabel;
		#endregion

		/// <summary>
		/// This class does not read Index; only the code that sets it gives it meaning.
		/// </summary>
		public int Index {
			get;
			set;
		}
	}	
}
