// Stand-in for Unity's player loop: the objects of the scene and the calls of each frame, run by the console player.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	internal static class PlayerLoop {
		static readonly List<GameObject> _gameObjects = new List<GameObject>();
		static readonly List<Object> _destroyQueue = new List<Object>();

		internal static IEnumerable<GameObject> Roots {
			get { return _gameObjects.Where(gameObject => gameObject.transform.parent == null).ToList(); }
		}

		internal static void Register(GameObject gameObject) {
			_gameObjects.Add(gameObject);
		}

		/// <summary>
		/// Start before a component's first Update, then Update, then the animators, then the
		/// coroutines that are due, then the cameras' image effects, then the objects destroyed
		/// during the frame.
		/// </summary>
		/// <summary>
		/// While the app is in the background its clock goes on, but no script runs.
		/// </summary>
		static bool _paused;

		internal static void Pause() {
			SendToAll("OnApplicationPause", true);
			_paused = true;
		}

		internal static void Resume() {
			_paused = false;
			SendToAll("OnApplicationPause", false);
		}

		internal static void RunFrame() {
			Time.Advance();
			if (_paused) {
				return;
			}
			Input.NextFrame();
			foreach (var script in ActiveScripts()) {
				if (!script._started && script.isActiveAndEnabled) {
					script._started = true;
					script.Send("Start");
				}
			}
			foreach (var script in ActiveScripts()) {
				if (script._started && script.isActiveAndEnabled) {
					script.Send("Update");
				}
			}
			foreach (var animator in ActiveComponents<Animator>()) {
				if (animator.isActiveAndEnabled) {
					animator.Tick();
				}
			}
			foreach (var script in ActiveScripts()) {
				foreach (var coroutine in script._coroutines.ToList()) {
					if (!coroutine.IsDone && coroutine.IsReady && script.gameObject.activeInHierarchy) {
						coroutine.Step();
					}
				}
			}
			foreach (var camera in ActiveComponents<Camera>()) {
				if (camera.isActiveAndEnabled) {
					camera.Render();
				}
			}
			FlushDestroyed();
		}

		/// <summary>
		/// What the engine sends every script, such as OnApplicationPause.
		/// </summary>
		internal static void SendToAll(string message, params object[] args) {
			foreach (var script in ActiveScripts()) {
				script.Send(message, args);
			}
		}

		internal static List<MonoBehaviour> ActiveScripts() {
			return ActiveComponents<MonoBehaviour>();
		}

		internal static List<T> ActiveComponents<T>() where T : Component {
			return _gameObjects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject._components.OfType<T>()).ToList();
		}

		/// <summary>
		/// Wakes and enables, or disables, the behaviours under an object whose activity changed.
		/// </summary>
		internal static void ActivityChanged(GameObject gameObject, bool wasActive) {
			bool isActive = gameObject.activeInHierarchy;
			if (isActive == wasActive) {
				return;
			}
			foreach (var behaviour in gameObject._components.OfType<Behaviour>().ToList()) {
				if (isActive) {
					if (!behaviour._awoken) {
						behaviour.Wake();
					}
					else if (behaviour.enabled) {
						behaviour.Send("OnEnable");
					}
				}
				else {
					if (behaviour._awoken && behaviour.enabled) {
						behaviour.Send("OnDisable");
					}
					(behaviour as MonoBehaviour)?.StopAllCoroutines();
				}
			}
			foreach (var child in gameObject.transform._children.ToList()) {
				if (child.gameObject.activeSelf) {
					ActivityChanged(child.gameObject, wasActive);
				}
			}
		}

		internal static void QueueDestroy(Object obj) {
			if (!_destroyQueue.Contains(obj)) {
				_destroyQueue.Add(obj);
			}
		}

		static void FlushDestroyed() {
			while (_destroyQueue.Count > 0) {
				var obj = _destroyQueue[0];
				_destroyQueue.RemoveAt(0);
				if (obj is GameObject gameObject) {
					DestroyGameObject(gameObject);
				}
				else if (obj is Component component) {
					DestroyComponent(component);
				}
				obj._destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject gameObject) {
			if (gameObject._destroyed) {
				return;
			}
			foreach (var child in gameObject.transform._children.ToList()) {
				DestroyGameObject(child.gameObject);
			}
			// Every component hears OnDestroy while its siblings are still there, as in Unity.
			var components = gameObject._components.ToList();
			foreach (var component in components) {
				SendDestroy(component);
			}
			foreach (var component in components) {
				DestroyComponent(component);
			}
			gameObject.transform.parent?._children.Remove(gameObject.transform);
			_gameObjects.Remove(gameObject);
			gameObject._destroyed = true;
		}

		/// <summary>
		/// OnDisable then OnDestroy, as in Unity, for a behaviour that woke.
		/// </summary>
		static void DestroyComponent(Component component) {
			if (component._destroyed || component.gameObject == null) {
				return;
			}
			SendDestroy(component);
			component.gameObject._components.Remove(component);
			component._destroyed = true;
		}

		static void SendDestroy(Component component) {
			if (component is Behaviour behaviour && behaviour._awoken && !behaviour._destroySent) {
				behaviour._destroySent = true;
				if (behaviour.enabled && component.gameObject.activeInHierarchy) {
					behaviour.Send("OnDisable");
				}
				(behaviour as MonoBehaviour)?.StopAllCoroutines();
				behaviour.Send("OnDestroy");
			}
		}

		/// <summary>
		/// Destroys every object at once and sets the clock back, for a fresh scene.
		/// </summary>
		internal static void Reset() {
			foreach (var root in Roots) {
				DestroyGameObject(root);
			}
			_destroyQueue.Clear();
			_paused = false;
			Time.Reset();
		}
	}
}
