// Stand-in for UnityEngine.Object: a destroyed object compares equal to null and is false, as in Unity.
using System.Linq;

namespace UnityEngine {

	public partial class Object {
		internal bool _destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Takes effect at the end of the frame, as in Unity; a GameObject takes its children and
		/// components with it.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj != null) {
				PlayerLoop.QueueDestroy(obj);
			}
		}

		/// <summary>
		/// The first live component of the type on an active object, or null.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return PlayerLoop.ActiveComponents<Component>().OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (var component in PlayerLoop.ActiveComponents<Component>()) {
				if (component is T match) {
					return match;
				}
			}
			return null;
		}

		public override bool Equals(object other) {
			return this == other as Object;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static bool operator ==(Object a, Object b) {
			bool aIsNull = (object)a == null || a._destroyed;
			bool bIsNull = (object)b == null || b._destroyed;
			if (aIsNull || bIsNull) {
				return aIsNull && bIsNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return obj != null;
		}
	}
}
