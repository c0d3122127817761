// Stand-in for UnityEngine.Resources and TextAsset: assets load by name from Assets/Resources/<name>.json; a sprite is art and has only its name.
using System;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	/// <summary>
	/// A GameObject is a prefab (see Prefabs); a RuntimeAnimatorController is an animator
	/// controller (see Animator); a TextAsset holds the file's text; a ScriptableObject gets its serialized fields (public
	/// ones and [SerializeField] ones) from the JSON object's members of the same names.
	/// </summary>
	public static class Resources {
		static string _root;

		/// <summary>
		/// Without a type the asset is taken for a prefab.
		/// </summary>
		public static Object Load(string path) {
			return Load<GameObject>(path);
		}

		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(Root, path + ".json");
			if (typeof(T) == typeof(GameObject)) {
				return (T)(Object)Prefabs.Load(file, Path.GetFileName(path));
			}
			if (typeof(T) == typeof(Sprite)) {
				return (T)(Object)new Sprite { name = Path.GetFileName(path) };
			}
			if (!File.Exists(file)) {
				return null;
			}
			if (typeof(T) == typeof(RuntimeAnimatorController)) {
				return (T)(Object)Animator.LoadController(file, Path.GetFileName(path));
			}
			string text = File.ReadAllText(file);
			Object asset;
			if (typeof(T) == typeof(TextAsset)) {
				asset = new TextAsset { text = text };
			}
			else {
				asset = (Object)Activator.CreateInstance(typeof(T), true);
				using (var json = JsonDocument.Parse(text)) {
					foreach (var property in json.RootElement.EnumerateObject()) {
						var field = typeof(T).GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField)))) {
							field.SetValue(asset, property.Value.Deserialize(field.FieldType));
						}
					}
				}
			}
			asset.name = Path.GetFileName(path);
			return (T)asset;
		}

		/// <summary>
		/// The nearest Assets/Resources folder above the program or the working directory.
		/// </summary>
		internal static string Root {
			get {
				if (_root == null) {
					foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }) {
						for (var dir = new DirectoryInfo(start); dir != null && _root == null; dir = dir.Parent) {
							string candidate = Path.Combine(dir.FullName, "Assets", "Resources");
							if (Directory.Exists(candidate)) {
								_root = candidate;
							}
						}
					}
				}
				return _root ?? "Assets/Resources";
			}
		}
	}
}
