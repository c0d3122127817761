using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.InputHandling
{
	/// <summary>
	/// Makes a board object take taps, where the camera takes taps on its layer. A tap selects the
	/// object, then tells its components OnObjectTapEnded while the board is played, or, in another
	/// game mode, the mode's own message (BoardDesignModeOnObjectTapEnded, …); a press held for
	/// kHoldSeconds first tells them OnObjectTapHoldStarted, and IsHolding stays true until the
	/// press ends.
	/// </summary>
	public class TappableObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		private const float kHoldSeconds = 0.5f;

		private float _pressTime = -1f;

		public bool IsHolding { get; private set; }

		public void OnPointerDown(PointerEventData eventData)
		{
			if (!CameraTools.CameraController.TakesTapsOnLayer(gameObject.layer))
			{
				return;
			}
			_pressTime = Time.time;
		}

		void Update()
		{
			if (_pressTime >= 0f && !IsHolding && Time.time - _pressTime >= kHoldSeconds)
			{
				IsHolding = true;
				SendMessage("OnObjectTapHoldStarted", this, SendMessageOptions.DontRequireReceiver);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (_pressTime < 0f)
			{
				return;
			}
			_pressTime = -1f;
			var mode = GameModes.GameModeManager.Instance.CurrentGameMode;
			if (mode == null || mode is GameModes.LocalBoardMode)
			{
				SelectionManager.Instance.SelectObject(gameObject);
				SendMessage("OnObjectTapEnded", this, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				SendMessage(mode.GetType().Name + "OnObjectTapEnded", this, SendMessageOptions.DontRequireReceiver);
			}
			IsHolding = false;
		}
	}
}
