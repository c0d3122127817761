using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.InputHandling
{
	/// <summary>
	/// Drags its object along the board's floor under the pointer, and tells the object where it
	/// was dragged to (DidDragAlongPlane) and when it is dropped (DidEndDragAlongPlane).
	/// </summary>
	public class DraggableObjectAlongPlane : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>
		/// The layers whose surfaces the object slides along.
		/// </summary>
		public LayerMask dragAlongLayerMask;

		public void OnBeginDrag(PointerEventData eventData)
		{
		}

		public void OnDrag(PointerEventData eventData)
		{
			var ray = Camera.main.ScreenPointToRay(new Vector3(eventData.position.x, eventData.position.y, 0f));
			if (ray.direction.y >= 0f)
			{
				return;
			}
			transform.position = ray.GetPoint(-ray.origin.y / ray.direction.y);
			SendMessage("DidDragAlongPlane", SendMessageOptions.DontRequireReceiver);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			SendMessage("DidEndDragAlongPlane", SendMessageOptions.DontRequireReceiver);
		}
	}
}
