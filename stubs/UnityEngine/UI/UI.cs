// Stand-ins for Unity's UI components: images keep their sprite, and buttons and toggles take taps through the pointer handlers.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour {
	}
}

namespace UnityEngine.UI {

	public class Selectable : UIBehaviour {
		public bool interactable { get; set; } = true;

		/// <summary>
		/// False too under a CanvasGroup that is not interactable, as in Unity.
		/// </summary>
		public bool IsInteractable() {
			for (var current = transform; current != null; current = current.parent) {
				var group = current.gameObject.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) {
					return false;
				}
			}
			return interactable;
		}
	}

	/// <summary>
	/// Text typed into it raises onValueChanged with the new text.
	/// </summary>
	public class InputField : Selectable {
		string _text = "";

		public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();

		public string text {
			get { return _text; }
			set {
				_text = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Button : Selectable, IPointerClickHandler {
		public UnityEvent onClick { get; set; } = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData) {
			if (IsInteractable()) {
				onClick.Invoke();
			}
		}
	}

	/// <summary>
	/// A click flips isOn; every change of isOn raises onValueChanged.
	/// </summary>
	public class Toggle : Selectable, IPointerClickHandler {
		bool _isOn;

		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

		public bool isOn {
			get { return _isOn; }
			set {
				if (_isOn != value) {
					_isOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData) {
			if (IsInteractable()) {
				isOn = !isOn;
			}
		}
	}

	/// <summary>
	/// Nothing scrolls here: only whether scrolling is enabled is kept.
	/// </summary>
	public class ScrollRect : UIBehaviour {
	}

	public class GridLayoutGroup : UIBehaviour {
	}

	public class Slider : Selectable {
		public float value { get; set; }
	}

	public class Graphic : UIBehaviour {
	}

	public class MaskableGraphic : Graphic {
	}

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
	}
}

namespace UnityEngine {

	/// <summary>
	/// Art: a sprite has only its name.
	/// </summary>
	public class Sprite : Object {
	}

	/// <summary>
	/// The root of a screen's UI; the player shows what stands under each active canvas.
	/// </summary>
	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public float alpha { get; set; } = 1;

		public bool interactable { get; set; } = true;
	}
}
