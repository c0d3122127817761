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

	public class PointerEventData {
	}

	internal static class Pointer {
		/// <summary>
		/// Down, up and click, each to the nearest object, from the tapped one upward, whose active
		/// and enabled components handle it; false when nothing took the tap.
		/// </summary>
		internal static bool Tap(GameObject target) {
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
