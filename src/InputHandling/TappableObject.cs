using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.InputHandling
{
	/// <summary>
	/// Makes a board object take taps. A tap selects the object, then tells its components
	/// OnObjectTapEnded; a press held for kHoldSeconds first tells them OnObjectTapHoldStarted,
	/// and IsHolding stays true until the press ends.
	/// </summary>
	public class TappableObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		private const float kHoldSeconds = 0.5f;

		private float _pressTime = -1f;

		public bool IsHolding { get; private set; }

		public void OnPointerDown(PointerEventData eventData)
		{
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
			_pressTime = -1f;
			SelectionManager.Instance.SelectObject(gameObject);
			SendMessage("OnObjectTapEnded", this, SendMessageOptions.DontRequireReceiver);
			IsHolding = false;
		}
	}
}
