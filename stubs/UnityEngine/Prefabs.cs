// Stand-in for Unity's prefabs: Resources.Load of a prefab file and Instantiate, which builds a fresh copy of it in the scene.
//
// The prefab file format (Assets/Resources/<name>.json), one object per level:
//   {
//     "name": "MessageDialog",             the object's name; the root's defaults to the file name
//     "active": true,                      optional, true by default
//     "position": [0, 10, -6], "rotation": [45, 0, 0],   optional: local position, and turn in degrees
//     "components": [
//       { "type": "Dialog" },              a component class by name (a full name where two share one)
//       { "type": "MessageView", "_titleLabel": "Title" },
//       { "type": "Button", "onClick": [ { "target": "", "component": "MessageView", "method": "OnContinuePressed" } ] }
//     ],
//     "children": [ { "name": "Title", "components": [ { "type": "FontController", "_text": "Hello" } ] } ]
//   }
// Every other member of a component entry sets the component's field or property of that name, before
// Awake runs. Where the member's type is a GameObject or a component, the value is a child's path from
// the root ("" is the root itself, "Panel/Title" a grandchild) and names that object or its component of
// that type; an array of them takes a list of paths. Where it is a UnityEvent, the value lists the methods that the event calls: each a
// component's method by name on the object at the target path; a method with a parameter takes the
// event's argument. Where it is another asset, such as a RuntimeAnimatorController or a Sprite, the value
// is the asset's name, loaded from Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine {

	public partial class Object {
		/// <summary>
		/// A prefab becomes a new object in the scene, its components woken once all are set.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			if (original is RuntimeAnimatorController controller) {
				return (T)(Object)new RuntimeAnimatorController { name = controller.name, _definition = controller._definition };
			}
			var prefab = (original as GameObject)?._prefab;
			if (prefab == null) {
				throw new NotSupportedException("only prefabs are instantiated here: " + original.name);
			}
			return (T)(Object)Prefabs.Build(prefab.Value, original.name, parent);
		}
	}

	internal static class Prefabs {
		const BindingFlags kMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

		/// <summary>
		/// The prefab asset of the file, or an empty placeholder where the prefab is only art and has
		/// no file.
		/// </summary>
		internal static GameObject Load(string file, string name) {
			var text = File.Exists(file) ? File.ReadAllText(file) : "{}";
			using (var json = JsonDocument.Parse(text)) {
				return new GameObject(name, json.RootElement.Clone());
			}
		}

		internal static GameObject Build(JsonElement prefab, string name, Transform parent) {
			var bindings = new List<Action>();
			var root = Create(prefab, name, null, null, bindings);
			if (parent != null) {
				root.transform.SetParent(parent);
			}
			foreach (var bind in bindings) {
				bind();
			}
			bool active = !prefab.TryGetProperty("active", out var activeJson) || activeJson.GetBoolean();
			if (active) {
				root.SetActive(true);
			}
			return root;
		}

		/// <summary>
		/// The object, its components and its children, all inactive; the members are set later,
		/// once every object they may name exists.
		/// </summary>
		static GameObject Create(JsonElement json, string defaultName, GameObject parent, GameObject root, List<Action> bindings) {
			var gameObject = new GameObject(json.TryGetProperty("name", out var name) ? name.GetString() : defaultName);
			gameObject.SetActiveQuietly(false);
			root = root ?? gameObject;
			if (parent != null) {
				gameObject.transform.SetParent(parent.transform);
			}
			if (json.TryGetProperty("position", out var position)) {
				gameObject.transform.localPosition = ToVector3(position);
			}
			if (json.TryGetProperty("rotation", out var rotation)) {
				gameObject.transform.localRotation = Quaternion.Euler(ToVector3(rotation));
			}
			if (json.TryGetProperty("components", out var components)) {
				foreach (var entry in components.EnumerateArray()) {
					var component = gameObject.GetComponent(FindType(entry.GetProperty("type").GetString())) ?? gameObject.AddComponent(FindType(entry.GetProperty("type").GetString()));
					foreach (var member in entry.EnumerateObject().Where(member => member.Name != "type")) {
						var value = member.Value.Clone();
						bindings.Add(() => SetMember(component, root, member.Name, value));
					}
				}
			}
			if (json.TryGetProperty("children", out var children)) {
				foreach (var child in children.EnumerateArray()) {
					Create(child, "GameObject", gameObject, root, bindings);
				}
			}
			if (parent != null && (!json.TryGetProperty("active", out var active) || active.GetBoolean())) {
				gameObject.SetActiveQuietly(true);
			}
			return gameObject;
		}

		static Vector3 ToVector3(JsonElement json) {
			var values = json.EnumerateArray().Select(value => value.GetSingle()).ToArray();
			return new Vector3(values[0], values[1], values[2]);
		}

		static void SetMember(Component component, GameObject root, string name, JsonElement value) {
			var field = FindField(component.GetType(), name);
			var property = field == null ? component.GetType().GetProperty(name, kMembers) : null;
			var type = field?.FieldType ?? property?.PropertyType ?? throw new InvalidOperationException(component.GetType().Name + " has no member " + name);
			object converted;
			if (type == typeof(UnityEvent) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(UnityEvent<>))) {
				var unityEvent = field != null ? field.GetValue(component) : property.GetValue(component);
				foreach (var call in value.EnumerateArray()) {
					Bind(unityEvent, FindObject(root, call.GetProperty("target").GetString()), call);
				}
				return;
			}
			else if (type.IsArray && typeof(GameObject).IsAssignableFrom(type.GetElementType())) {
				var objects = value.EnumerateArray().Select(path => FindObject(root, path.GetString())).ToArray();
				var array = Array.CreateInstance(type.GetElementType(), objects.Length);
				Array.Copy(objects, array, objects.Length);
				converted = array;
			}
			else if (typeof(GameObject).IsAssignableFrom(type)) {
				converted = FindObject(root, value.GetString());
			}
			else if (typeof(Component).IsAssignableFrom(type)) {
				converted = FindObject(root, value.GetString()).GetComponent(type);
			}
			else if (typeof(Object).IsAssignableFrom(type)) {
				converted = typeof(Resources).GetMethods().Single(method => method.Name == nameof(Resources.Load) && method.IsGenericMethodDefinition).MakeGenericMethod(type).Invoke(null, new object[] { value.GetString() });
			}
			else {
				converted = value.Deserialize(type, new JsonSerializerOptions { IncludeFields = true, Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() } });
			}
			if (field != null) {
				field.SetValue(component, converted);
			}
			else {
				property.SetValue(component, converted);
			}
		}

		static void Bind(object unityEvent, GameObject target, JsonElement call) {
			var receiver = target.GetComponent(FindType(call.GetProperty("component").GetString()));
			var method = receiver.GetType().GetMethod(call.GetProperty("method").GetString(), kMembers);
			if (unityEvent is UnityEvent plain) {
				plain.AddListener(() => method.Invoke(receiver, null));
			}
			else {
				var addListener = unityEvent.GetType().GetMethod("AddListener");
				var argumentType = unityEvent.GetType().GetGenericArguments()[0];
				var handler = typeof(Prefabs).GetMethod(nameof(Handler), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(argumentType);
				addListener.Invoke(unityEvent, new[] { handler.Invoke(null, new object[] { receiver, method }) });
			}
		}

		static UnityAction<T> Handler<T>(Component receiver, MethodInfo method) {
			return argument => method.Invoke(receiver, method.GetParameters().Length == 0 ? null : new object[] { argument });
		}

		static FieldInfo FindField(Type type, string name) {
			for (; type != null; type = type.BaseType) {
				var field = type.GetField(name, kMembers | BindingFlags.DeclaredOnly);
				if (field != null) {
					return field;
				}
			}
			return null;
		}

		static GameObject FindObject(GameObject root, string path) {
			var gameObject = root;
			foreach (var name in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
				gameObject = gameObject.transform._children.Select(child => child.gameObject).FirstOrDefault(child => child.name == name)
					?? throw new InvalidOperationException("no object " + path + " in " + root.name);
			}
			return gameObject;
		}

		/// <summary>
		/// A component class by its name, or by its full name.
		/// </summary>
		static Type FindType(string name) {
			if (_types.TryGetValue(name, out var known)) {
				return known;
			}
			var matches = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic).SelectMany(assembly => assembly.GetExportedTypes())
				.Where(type => typeof(Component).IsAssignableFrom(type) && (type.Name == name || type.FullName == name)).ToList();
			if (matches.Count != 1) {
				throw new InvalidOperationException(matches.Count == 0 ? "no component class " + name : "several component classes named " + name);
			}
			return _types[name] = matches[0];
		}
	}
}
