/*
 * The HUD's view. Configure copies the controller's values into labels and toggles the badges and
 * buttons, then runs Update and RefreshAnimationState once so the timer and state are right
 * straight away. Update, which Unity also calls each frame, rewrites the value pack timer once a
 * controller is set. RefreshAnimationState shows the quest arrow, passes the idle views to the
 * controller, and makes the canvas group non-interactable while the controller's state is Hidden.
 * Each press handler forwards to a single controller method.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The HUD: the player's values, the badges and timers, the quest arrow and the buttons that
	/// open the other screens. Away from its idle state its buttons fade and stop taking taps;
	/// hidden, none of it takes taps.
	/// </summary>
	public class HUDView : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _gemCounter;
		[SerializeField]
		private FontController _cashLabel;
		[SerializeField]
		private FontController _gemLabel;
		[SerializeField]
		private FontController _levelLabel;
		[SerializeField]
		private FontController _experienceLabel;
		[SerializeField]
		private FontController _socialLabel;
		[SerializeField]
		private FontController _newItemsLabel;
		[SerializeField]
		private FontController _messageCenterLabel;
		[SerializeField]
		private GameObject _socialConnect;
		[SerializeField]
		private GameObject _socialConnectReward;
		[SerializeField]
		private GameObject _questArrow;
		[SerializeField]
		private GameObject _featuredButton;
		[SerializeField]
		private UnityEngine.UI.Image _featuredButtonImage;
		[SerializeField]
		private GameObject _valuePackButton;
		[SerializeField]
		private FontController _valuePackTimer;
		/// <summary>
		/// Passed to the controller on every state refresh; the empty default keeps it non-null
		/// when nothing is assigned.
		/// </summary>
		[SerializeField]
		private GameObject[] _idleViews = new GameObject[0];
		[SerializeField]
		private CanvasGroup _group;

		private HUDViewController _controller;
		/// <summary>
		/// The hidden state last applied to the group; it starts false, so the group is written
		/// only when the state changes.
		/// </summary>
		private bool _hidden;

		/// <summary>
		/// Where bought gems fly to.
		/// </summary>
		public Vector3 GemPosition
		{
			get { return _gemCounter.position; }
		}

		public void Configure(HUDViewController controller)
		{
			_controller = controller;
			_cashLabel.text = controller.CashAmount.ToString();
			_gemLabel.text = controller.FavorAmount.ToString();
			_levelLabel.text = controller.Level.ToString();
			// The progress is scaled and rounded, so 0.456 gives 46 and shows "46%".
			_experienceLabel.text = Mathf.RoundToInt(controller.ExperienceProgress * 100f) + "%";
			_socialLabel.text = controller.SocialAmount + "/" + controller.SocialMax;
			int newItems = controller.GetUnviewedUnlockedItems();
			_newItemsLabel.text = newItems.ToString();
			// The new-items badge is hidden when the count is zero.
			_newItemsLabel.gameObject.SetActive(newItems > 0);
			_messageCenterLabel.text = controller.MessageCenterCount.ToString();
			_messageCenterLabel.gameObject.SetActive(controller.ShouldDisplayMessageCenterNotification);
			_socialConnect.SetActive(controller.ShouldDisplaySocialConnectedWithoutReward);
			_socialConnectReward.SetActive(controller.ShouldDisplaySocialConnectedWithReward);
			_featuredButton.SetActive(controller.HasLimitedTimeEvent);
			if (controller.HasLimitedTimeEvent)
			{
				// The featured button's picture is loaded only when there is an event to show it
				// for.
				_featuredButtonImage.AsyncLoadSprite(controller.CurrentFeaturedHUDButtonImage);
			}
			_valuePackButton.SetActive(controller.HasValuePack);
			// Called directly so the timer is correct at once rather than from the next frame.
			Update();
			RefreshAnimationState();
		}

		/// <summary>
		/// The value pack's time left counts down while the HUD shows.
		/// </summary>
		private void Update()
		{
			// Unity can call Update before Configure has set the controller.
			if (_controller != null)
			{
				// The remaining time is cast to int, so any fraction of a second is dropped before
				// formatting.
				_valuePackTimer.text = TimeUtils.FormatShortTimeString((int)_controller.ValuePackRemainingTime);
			}
		}

		public void RefreshAnimationState()
		{
			_questArrow.SetActive(_controller.ShouldShowQuestArrow());
			_controller.UpdateHUDViewManager(_idleViews);
			// The state is compared by its name as a string.
			bool hidden = _controller.CurrentState == HUDStack.State.Hidden.ToString();
			// For example, a first refresh in the Hidden state differs from the initial false, so
			// the group stops taking taps.
			if (hidden != _hidden)
			{
				_hidden = hidden;
				_group.interactable = !hidden;
			}
		}

		public void OnShopPressed()
		{
			_controller.OpenShopDialog();
		}

		public void OnCoinShopPressed()
		{
			_controller.OpenCoinShopDialog();
		}

		public void OnGemShopPressed()
		{
			_controller.OpenGemShopDialog();
		}

		public void OnQuestPressed()
		{
			_controller.OpenQuestDialog();
		}

		public void OnSocialPressed()
		{
			_controller.OpenSocialDialog();
		}

		public void OnFriendsPressed()
		{
			_controller.OpenSocialFriendsDialog();
		}

		public void OnNeighborsPressed()
		{
			_controller.OpenNeighborDialog();
		}

		public void OnSettingsPressed()
		{
			_controller.OpenSettingsDialog();
		}

		public void OnStarRatingPressed()
		{
			_controller.OpenStarRatingDialog();
		}

		public void OnValuePackPressed()
		{
			_controller.OpenValuePackDialog();
		}

		public void OnFeaturedPressed()
		{
			_controller.CurrentFeaturedHUDButtonAction();
		}
	}
}
