using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.Game
{
	/// <summary>
	/// A call-to-action marker over a board object: the marker prefab named by the state shows
	/// under this object, and a tap on it goes to the state that shows it.
	/// </summary>
	public class CTATappableBehaviour : MonoBehaviour, IPointerClickHandler
	{
		private GameObject _marker;
		private ICTATap _tap;

		public void ShowTappableCTAForState(string stateName, ICTATap tap)
		{
			HideCTA();
			_tap = tap;
			_marker = Instantiate(Resources.Load<GameObject>(stateName), transform);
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

		public void OnPointerClick(PointerEventData eventData)
		{
			if (_tap != null)
			{
				_tap.OnCTATap();
			}
		}
	}
}
