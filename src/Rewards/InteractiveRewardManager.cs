using System;
using System.Collections.Generic;
using Belsavel.Audio;
using Belsavel.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.Rewards
{
	/// <summary>
	/// A reward that lies on the board until the player taps it.
	/// </summary>
	public class InteractiveReward : MonoBehaviour, IPointerClickHandler
	{
		public IReward Reward { get; set; }

		public Action OnCollected { get; set; }

		public void OnPointerClick(PointerEventData eventData)
		{
			Reward.Apply();
			if (!string.IsNullOrEmpty(Reward.InteractiveSoundName))
			{
				AudioController.Instance.PlaySFX(Reward.InteractiveSoundName, 1f, 0f);
			}
			Destroy(gameObject);
			OnCollected();
		}
	}

	/// <summary>
	/// Lays out the rewards of a descriptor on the board, each where the player picks it up; the
	/// callback, if any, runs once all of them are picked up.
	/// </summary>
	public class InteractiveRewardManager : Singleton<InteractiveRewardManager>
	{
		private const string kPrefabName = "InteractiveReward";
		private const float kSpreadSize = 2f;

		/// <summary>
		/// The game's own placement; the rewards lie where the harvest was until one is handed in.
		/// </summary>
		public IInteractiveRewardPositionFinder PositionFinder { get; set; }

		public void Show(IRewardDescriptor descriptor, Vector3 position, RewardApplyType applyType, Action onAllCollected)
		{
			List<IReward> rewards = RewardFactoryManager.GetFactory().MakeRewardsWithDescriptor(descriptor);
			var left = rewards.Count;
			for (int i = 0; i < rewards.Count; i++)
			{
				var pickup = Instantiate(Resources.Load<GameObject>(kPrefabName), transform);
				pickup.name = kPrefabName + " " + rewards[i].DisplayText();
				pickup.GetComponent<UnityEngine.UI.Image>().AsyncLoadSprite(rewards[i].DisplaySpriteName());
				pickup.transform.position = PositionFinder == null ? position : PositionFinder.PositionForReward(rewards[i], new Rect(position.x, position.z, kSpreadSize, kSpreadSize));
				var reward = pickup.GetComponent<InteractiveReward>();
				reward.Reward = rewards[i];
				reward.OnCollected = () => {
					left--;
					if (left == 0 && onAllCollected != null)
					{
						onAllCollected();
					}
				};
			}
		}
	}
}
