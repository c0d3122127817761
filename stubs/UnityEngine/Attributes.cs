// Stand-ins for Unity's editor attributes, ScriptableObject and the layer names: the attributes mark code for the editor and change nothing at run time.
using System;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute {
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			return Activator.CreateInstance<T>();
		}
	}

	/// <summary>
	/// Layers by name, as the project's settings name them, and a mask of layers as bits.
	/// </summary>
	public struct LayerMask {
		static readonly string[] kLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Cell", "Pathfinder", "Walls", "Ground" };

		public int value;

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(kLayers, layerName);
		}

		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (var name in layerNames) {
				if (NameToLayer(name) >= 0) {
					mask |= 1 << NameToLayer(name);
				}
			}
			return mask;
		}

		public static implicit operator int(LayerMask mask) {
			return mask.value;
		}

		public static implicit operator LayerMask(int value) {
			return new LayerMask { value = value };
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class PropertyAttribute : Attribute {
	}

	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) {
		}
	}

	/// <summary>
	/// AddComponent adds the components that a class requires before the class itself, as Unity
	/// does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;

		public RequireComponent(Type type) {
			this.type = type;
		}
	}
}
