using UnityEngine;
using UnityEngine.EventSystems;
using Belsavel.InputHandling;

namespace Belsavel.Game
{
	/// <summary>
	/// A call-to-action marker over a board object: the marker prefab named by the state shows
	/// under this object, and a tap on it goes to the state that shows it.
	/// </summary>
	public class CTATappableBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		private GameObject _marker;
		private ICTATap _tap;

		public void ShowTappableCTAForState(string stateName, ICTATap tap)
		{
			HideCTA();
			_tap = tap;
			_marker = Instantiate(Resources.Load<GameObject>(stateName), transform);
			_marker.SetActive(CTABehaviour.AreCTAsEnabled);
		}

		public void SetMarkerActive(bool active)
		{
			if (_marker != null)
			{
				_marker.SetActive(active);
			}
		}

		/// <summary>
		/// A tap on the marker is a tap on the target object.
		/// </summary>
		public void ShowTappableCTAForState(string stateName, GameObject target)
		{
			ShowTappableCTAForState(stateName, new TapForwarder(target));
		}

		private class TapForwarder : ICTATap
		{
			private readonly GameObject _target;

			public TapForwarder(GameObject target)
			{
				_target = target;
			}

			public void OnCTATap()
			{
				var tappable = _target.GetComponent<TappableObject>();
				if (tappable != null)
				{
					tappable.OnPointerUp(new PointerEventData());
				}
			}
		}

		public void HideCTA()
		{
			if (_marker != null)
			{
				Destroy(_marker);
			}
			_marker = null;
			_tap = null;
		}

		/// <summary>
		/// The marker takes the whole press, so the object under it does not take it too.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
		}

		public void OnPointerUp(PointerEventData eventData)
		{
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (_tap != null)
			{
				_tap.OnCTATap();
			}
		}
	}
}
