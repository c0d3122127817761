// Stand-in for UnityEngine.MonoBehaviour: a script whose messages (Awake, Start, Update, ...) are found by name, private ones too, and which runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour : Behaviour {
		static readonly Dictionary<(Type, string, int), MethodInfo> _messageCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal bool _started;
		internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine at once up to its first yield, as Unity does; the rest runs frame by
		/// frame until it ends, is stopped, or its object goes away.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine(this, routine);
			_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine) {
			if (coroutine != null) {
				coroutine.Stop();
				_coroutines.Remove(coroutine);
			}
		}

		public void StopAllCoroutines() {
			foreach (var coroutine in _coroutines) {
				coroutine.Stop();
			}
			_coroutines.Clear();
		}

		/// <summary>
		/// Sends the message after time seconds, then every repeatRate seconds while the object lives.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			StartCoroutine(Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			while (true) {
				Send(methodName);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		/// <summary>
		/// An exception in a message is logged and the frame goes on, as in Unity.
		/// </summary>
		internal override bool Send(string message, params object[] args) {
			var method = FindMessage(GetType(), message, args.Length);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		/// <summary>
		/// The most derived declaration wins; a method without parameters also takes a message
		/// sent with an argument.
		/// </summary>
		static MethodInfo FindMessage(Type type, string message, int argumentCount) {
			var key = (type, message, argumentCount);
			if (!_messageCache.TryGetValue(key, out var found)) {
				const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (var method in t.GetMethods(kFlags)) {
						int count = method.GetParameters().Length;
						if (method.Name == message && (count == argumentCount || count == 0)) {
							found = method;
							if (count == argumentCount) {
								break;
							}
						}
					}
				}
				_messageCache[key] = found;
			}
			return found;
		}
	}
}
