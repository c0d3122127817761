using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The panel beside an item being placed: buy it where it stands, turn it, or put it back.
	/// </summary>
	public class ItemMoveView : MonoBehaviour
	{
		[SerializeField]
		private Button _buyButton;
		[SerializeField]
		private GameObject _rotateButton;

		private ItemMoveViewController _controller;

		public void Configure(ItemMoveViewController controller)
		{
			_controller = controller;
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		/// <summary>
		/// Buying waits for a place where the item fits.
		/// </summary>
		public void BuyEnabled(bool isEnabled)
		{
			_buyButton.interactable = isEnabled;
		}

		public void VerifyEnabled()
		{
			_rotateButton.SetActive(_controller.IsRotateEnabled() && !_controller.IsWallItem());
		}

		public void OnBuyPressed()
		{
			_controller.BuyTapped();
		}

		public void OnRotatePressed()
		{
			_controller.RotateTapped();
			_controller.HandleRotateComplete();
		}

		public void OnCancelPressed()
		{
			_controller.CancelTapped();
		}
	}
}
