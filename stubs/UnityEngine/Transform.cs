// Stand-in for UnityEngine.Transform: position and rotation in a parent-child hierarchy (no scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Enumerating a transform gives its children, front-most last.
	/// </summary>
	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		/// <summary>
		/// Kept as set: nothing draws, so the size changes nothing else.
		/// </summary>
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		Transform _parent;

		public Transform parent {
			get { return _parent; }
			set { SetParent(value); }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		/// <summary>
		/// Turns by Euler angles in degrees about the object's own axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>
		/// The child of that name, or null.
		/// </summary>
		public Transform FindChild(string name) {
			return _children.Find(child => child.gameObject.name == name);
		}

		public IEnumerator GetEnumerator() {
			return _children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// Moves the object to the end of its parent's children: in front, for UI.
		/// </summary>
		public void SetAsLastSibling() {
			if (parent != null) {
				parent._children.Remove(this);
				parent._children.Add(this);
			}
		}

		/// <summary>
		/// Keeps the world position; the object's activity follows its new parent's.
		/// </summary>
		/// <summary>
		/// With worldPositionStays false the local position and rotation are kept instead.
		/// </summary>
		public void SetSiblingIndex(int index) {
			if (parent != null) {
				parent._children.Remove(this);
				parent._children.Insert(index, this);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (worldPositionStays) {
				SetParent(newParent);
				return;
			}
			var local = localPosition;
			var localTurn = localRotation;
			SetParent(newParent);
			localPosition = local;
			localRotation = localTurn;
		}

		public void SetParent(Transform newParent) {
			bool wasActive = gameObject.activeInHierarchy;
			var worldPosition = position;
			var worldRotation = rotation;
			_parent?._children.Remove(this);
			_parent = newParent;
			_parent?._children.Add(this);
			localRotation = parent == null ? worldRotation : Quaternion.Inverse(parent.rotation) * worldRotation;
			position = worldPosition;
			PlayerLoop.ActivityChanged(gameObject, wasActive);
		}
	}

	/// <summary>
	/// Every object's transform is one, so that UI code finds it on any object.
	/// </summary>
	public class RectTransform : Transform {
	}
}
