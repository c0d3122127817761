// Stand-in for Unity's EventSystem: a tap on an object reaches the nearest pointer handlers on it or above it.
using System.Linq;

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler {
	}

	public interface IPointerDownHandler : IEventSystemHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}

	public class PointerEventData {
		/// <summary>
		/// Where the pointer is on the screen.
		/// </summary>
		public Vector2 position { get; set; }
	}

	internal static class Pointer {
		/// <summary>
		/// Down, up and click, each to the nearest object, from the tapped one upward, whose active
		/// and enabled components handle it; false when nothing took the tap.
		/// </summary>
		internal static bool Tap(GameObject target) {
			if (target.GetComponent<Collider>() is Collider collider && !collider.enabled) {
				return false;
			}
			return Down(target) | Up(target);
		}

		internal static bool Down(GameObject target) {
			return Execute<IPointerDownHandler>(target, handler => handler.OnPointerDown(new PointerEventData()));
		}

		/// <summary>
		/// The press ends: up, then click.
		/// </summary>
		internal static bool Up(GameObject target) {
			return Execute<IPointerUpHandler>(target, handler => handler.OnPointerUp(new PointerEventData()))
				| Execute<IPointerClickHandler>(target, handler => handler.OnPointerClick(new PointerEventData()));
		}

		/// <summary>
		/// Presses the object and drags the pointer to the screen point: begin, drag, end.
		/// </summary>
		internal static void Drag(GameObject target, Vector2 screenPosition) {
			Down(target);
			Execute<IBeginDragHandler>(target, handler => handler.OnBeginDrag(new PointerEventData { position = screenPosition }));
			Execute<IDragHandler>(target, handler => handler.OnDrag(new PointerEventData { position = screenPosition }));
			Execute<IEndDragHandler>(target, handler => handler.OnEndDrag(new PointerEventData { position = screenPosition }));
		}

		static bool Execute<T>(GameObject target, System.Action<T> call) where T : IEventSystemHandler {
			for (var transform = target.transform; transform != null; transform = transform.parent) {
				var handlers = transform.gameObject._components.OfType<T>().Where(handler => !(handler is Behaviour behaviour) || behaviour.isActiveAndEnabled).ToList();
				if (handlers.Count > 0) {
					foreach (var handler in handlers) {
						try {
							call(handler);
						}
						catch (System.Exception e) {
							Debug.LogException(e);
						}
					}
					return true;
				}
			}
			return false;
		}
	}
}
