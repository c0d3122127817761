/*
 * The reward dialog for a delivered order. Present queues ShowView with the presentation manager,
 * and ShowView creates the dialog, binds its view to this controller and subscribes to its events.
 * The view presents a reward cell for each entry of AllRewards: the order's rewards first, then
 * its loot. Claim applies only the order's rewards, hides the dialog and then runs the claimed
 * delegate. Dismissal removes the queued show and drops the subscription.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Rewards;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	public class OrderBoardRewardView : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _rewardContainer;

		private OrderBoardRewardViewController _controller;

		public void Configure(OrderBoardRewardViewController controller)
		{
			_controller = controller;
			foreach (var reward in controller.AllRewards)
			{
				// Each reward gets its own RewardViewController, presented into the shared
				// container.
				new RewardViewController(_rewardContainer.gameObject, "OrderBoardRewardView", reward).Present();
			}
		}

		public void OnClaimPressed()
		{
			_controller.Claim();
		}
	}

	/// <summary>
	/// Shows what a delivered order gives. The order's rewards are granted when the player claims
	/// them; its loot was granted at delivery and is only shown.
	/// </summary>
	public class OrderBoardRewardViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		private readonly Action _rewardClaimedDelegate;
		private readonly List<IReward> _rewards;
		private readonly List<IReward> _lootRewards;
		private Dialog _dialog;

		public OrderBoardRewardViewController(Action rewardClaimedDelegate, List<IReward> rewards, List<IReward> lootRewards)
		{
			_rewardClaimedDelegate = rewardClaimedDelegate;
			_rewards = rewards;
			_lootRewards = lootRewards;
		}

		/// <summary>
		/// The rewards are yielded lazily, so each enumeration reads both lists as they are at that
		/// time.
		/// </summary>
		public IEnumerable<IReward> AllRewards
		{
			get
			{
				foreach (var reward in _rewards) yield return reward;
				foreach (var reward in _lootRewards) yield return reward;
			}
		}

		public static void Present(OrderBoardRewardViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>("OrderBoardRewardDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<OrderBoardRewardView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackNoOpBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void Claim()
		{
			// The rewards are applied before the dialog hides and the delegate runs, so the caller
			// sees them granted.
			foreach (var reward in _rewards)
			{
				reward.Apply();
			}
			_dialog.Hide();
			_rewardClaimedDelegate();
		}

		public void OnViewDismiss(GameObject view)
		{
			// Removing ShowView drops the push if it is still queued, so the dialog is not shown
			// again.
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
