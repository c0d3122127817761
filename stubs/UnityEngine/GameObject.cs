// Stand-in for UnityEngine.GameObject: a named holder of components in the scene's hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> _components = new List<Component>();
		bool _activeSelf = true;
		internal readonly System.Text.Json.JsonElement? _prefab;

		public GameObject(string name) {
			this.name = name;
			this.transform = new RectTransform();
			Attach(this.transform);
			PlayerLoop.Register(this);
		}

		/// <summary>
		/// A prefab asset: it stays out of the scene, and Instantiate builds copies of it.
		/// </summary>
		internal GameObject(string name, System.Text.Json.JsonElement prefab) {
			this.name = name;
			_prefab = prefab;
		}

		public Transform transform { get; private set; }

		public int layer { get; set; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating wakes the components that have not woken yet and enables them; deactivating
		/// disables them and stops their coroutines.
		/// </summary>
		public void SetActive(bool value) {
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			PlayerLoop.ActivityChanged(this, wasActive);
		}

		internal void SetActiveQuietly(bool value) {
			_activeSelf = value;
		}

		/// <summary>
		/// Awake (then OnEnable) runs at once when the object is active, as in Unity.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.type) == null) {
					AddComponent(required.type);
				}
			}
			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			if (activeInHierarchy && component is Behaviour behaviour) {
				behaviour.Wake();
			}
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			_components.Add(component);
		}

		public Component GetComponent(Type type) {
			return _components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() {
			foreach (var component in _components) {
				if (component is T match) {
					return match;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the method of that name on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) {
			Send(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			Send(methodName, options, value);
		}

		void Send(string methodName, SendMessageOptions options, params object[] args) {
			bool received = false;
			foreach (var script in _components.OfType<MonoBehaviour>().ToList()) {
				received |= script.Send(methodName, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogWarning("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// The first component of the type on the object or, depth first, under it, active or not.
		/// </summary>
		public T GetComponentInParent<T>() {
			for (var current = transform; current != null; current = current.parent) {
				var found = current.gameObject.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			var own = GetComponent<T>();
			if (own != null) {
				return own;
			}
			foreach (var child in transform._children) {
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public Component[] GetComponents(Type type) {
			return _components.FindAll(type.IsInstanceOfType).ToArray();
		}

		public T[] GetComponents<T>() {
			return _components.OfType<T>().ToArray();
		}
	}
}
