/*
 * Animates one coin or gem icon from a start position to a target position, then destroys itself
 * and notifies its controller. Awake fetches the tween components that Configure then fills from
 * the controller. Play waits out its delay, shows the item and runs the tween once, and the
 * completion callback tears the object down.
 */
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Belsavel.Game
{
	public class CurrencyShopAnimatedCoinView : MonoBehaviour
	{
		#region System methods

		void Awake ()
		{
			// Both tween components must sit on this same GameObject, otherwise Configure
			// dereferences null.
			_tweenController = gameObject.GetComponent<TweenController> ();
			_tweenRectTranslationPoints = gameObject.GetComponent<TweenRectTranslationPoints> ();
		}

		#endregion

		#region Public methods

		public void Configure (CurrencyShopAnimatedCoinViewController controller)
		{
			_controller = controller;
			// isFavor shows the gem image and hides the coin image, otherwise the reverse, so
			// exactly one is visible.
			_itemCoinImage.gameObject.SetActive (!controller.isFavor);
			_itemGemImage.gameObject.SetActive (controller.isFavor);

			_tweenRectTranslationPoints.StartLocalPosition = controller.startPosition;
			_tweenRectTranslationPoints.TargetLocalPosition = controller.targetPosition;
			_tweenController.DurationInSeconds = controller.duration;

			// Kept hidden during the delay so the icon doesn't sit at its start position before
			// moving.
			_itemContainer.SetActive (false);
		}

		public void Play (float delay)
		{
			StartCoroutine (PlayWithDelay (delay));
		}

		public IEnumerator PlayWithDelay (float delay)
		{
			yield return new WaitForSeconds (delay);

			_itemContainer.SetActive (true);

			_tweenController.PlayOneShot (() => OnAnimationComplete ());
		}

		/// <summary>
		/// Raises the animation complete event.
		/// </summary>
		public void OnAnimationComplete ()
		{
			Destroy (gameObject);
			// Unity defers Destroy until the end of the frame, so the controller can still be
			// notified here.
			_controller.OnCurrencyAnimationComplete ();
		}

		#endregion

		#region Private attributes

		[SerializeField]
		GameObject _itemContainer;

		[SerializeField]
		Image _itemCoinImage;

		[SerializeField]
		Image _itemGemImage;

		TweenController _tweenController;
		TweenRectTranslationPoints _tweenRectTranslationPoints;

		CurrencyShopAnimatedCoinViewController _controller;

		#endregion
	}
}
