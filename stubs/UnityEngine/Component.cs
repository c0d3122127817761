// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject; a Behaviour can be enabled and disabled.
namespace UnityEngine {

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInParent<T>() {
			return gameObject.GetComponentInParent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			gameObject.SendMessage(methodName, value, options);
		}
	}

	/// <summary>
	/// What a pointer hits on a board object; a disabled one lets the pointer through.
	/// </summary>
	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class Behaviour : Component {
		bool _enabled = true;
		internal bool _awoken;
		internal bool _destroySent;

		/// <summary>
		/// OnEnable and OnDisable follow the flag once the component is awake on an active object.
		/// </summary>
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) {
					return;
				}
				_enabled = value;
				if (_awoken && gameObject.activeInHierarchy) {
					Send(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled {
			get { return _enabled && gameObject.activeInHierarchy; }
		}

		internal void Wake() {
			if (_awoken) {
				return;
			}
			_awoken = true;
			Send("Awake");
			if (_enabled) {
				Send("OnEnable");
			}
		}

		/// <summary>
		/// Engine components answer no messages; scripts find theirs by name.
		/// </summary>
		internal virtual bool Send(string message, params object[] args) {
			return false;
		}
	}
}
