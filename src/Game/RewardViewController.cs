/*
 * Loads a RewardView prefab under a parent object and fills it from an IReward once the load
 * finishes. Refresh can be repeated after Reward is replaced, and Dismiss destroys the view.
 */
using System;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Rewards;
using UnityEngine;
 
namespace Belsavel.Game {
	public class RewardViewController : IPoolableViewController
	{
		#region Public Methods
		public RewardViewController(GameObject parentObject, string prefabName, IReward reward) {
			_parentObject = parentObject;
			_prefabName = prefabName;
			Reward = reward;
		}
		#endregion

		public RectTransform RewardViewTransform {
			get; private set;
		}

		public IReward Reward {
			// Write-only from outside: callers can swap the reward and then call Refresh to show
			// it.
			private get; set;
		}

		#region IPoolableViewController
		public void Present() {
			ShowView();
		}

		public void Refresh() {
			// Has no effect while either the reward or the loaded view is missing, so calling it
			// before the load finishes or after Dismiss does nothing.
			if (Reward != null && _rewardView != null) {
				string imageName;
				// Prefers the large sprite name and falls back to DisplaySpriteName() when that
				// name is null or empty.
				if (string.IsNullOrEmpty(Reward.DisplaySpriteNameLarge)) {
					imageName = Reward.DisplaySpriteName();
				} else {
					imageName = Reward.DisplaySpriteNameLarge;
				}
				_rewardView.Configure(new RewardViewConfig
									{
										rewardImageURL = imageName,
										rewardAmountText = Reward.Count().ToString(),
										rewardInfoText = Reward.DisplayText()
									});
			}
		}

		public void Dismiss() {
			if (_rewardView != null) {
				GameObject.Destroy(_rewardView.gameObject);
				_rewardView = null;
			}
		}
		#endregion
		
		#region Private Methods
		private void ShowView() {
			PrefabLoader.InstantiateOnObject(_parentObject, _prefabName, (gameObj) => {
				_rewardView = gameObj.GetComponent<RewardView>();
				RewardViewTransform = _rewardView.GetComponent<RectTransform>();

				Refresh();
			});
		}
		#endregion

		#region Private Fields
		private GameObject _parentObject;
		private string _prefabName;
		private RewardView _rewardView;
		#endregion

	}
	
	
}
