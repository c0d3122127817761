using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Core
{
	public static class CoreExtensions
	{
		private static readonly HashSet<Toggle> _togglesSetByCode = new HashSet<Toggle>();

		public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
		}

		public static T GetOrAddComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.GetOrAddComponent<T>();
		}

		public static Component GetOrAddComponent(this GameObject gameObject, Type type)
		{
			return gameObject.GetComponent(type) ?? gameObject.AddComponent(type);
		}

		/// <summary>
		/// Destroys the component of the type, if there is one; it goes at the end of the frame.
		/// </summary>
		public static void RemoveComponent<T>(this GameObject gameObject) where T : Component
		{
			var component = gameObject.GetComponent<T>();
			if (component != null)
			{
				UnityEngine.Object.Destroy(component);
			}
		}

		public static void RemoveComponent<T>(this Component component) where T : Component
		{
			component.gameObject.RemoveComponent<T>();
		}

		/// <summary>
		/// Throws when the object lacks the component, which its prefab must provide.
		/// </summary>
		public static T GetRequiredComponent<T>(this GameObject gameObject) where T : Component
		{
			var component = gameObject.GetComponent<T>();
			if (component == null)
			{
				throw new InvalidOperationException(gameObject.name + " lacks its required " + typeof(T).Name);
			}
			return component;
		}

		public static T GetRequiredComponent<T>(this Component component) where T : Component
		{
			return component.gameObject.GetRequiredComponent<T>();
		}

		/// <summary>
		/// A new child object at the parent's origin.
		/// </summary>
		public static GameObject AddChild(this Transform parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent);
			child.transform.localPosition = Vector3.zero;
			return child;
		}

		/// <summary>
		/// Puts the object and everything under it on the named layer.
		/// </summary>
		public static void SetLayerRecursively(this GameObject gameObject, string layerName)
		{
			gameObject.layer = LayerMask.NameToLayer(layerName);
			foreach (Transform child in gameObject.transform)
			{
				child.gameObject.SetLayerRecursively(layerName);
			}
		}

		public static void AddRequiredRange<T>(this List<T> list, IEnumerable<T> items)
		{
			list.AddRange(items);
		}

		public static bool IsEmpty<T>(this IEnumerable<T> collection)
		{
			return !collection.Any();
		}

		public static T Random<T>(this IList<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// The first element that no other comes before by the comparison.
		/// </summary>
		public static T Min<T>(this IEnumerable<T> collection, Comparison<T> comparison)
		{
			return collection.Aggregate((least, next) => comparison(next, least) < 0 ? next : least);
		}

		public static T GetFirst<T>(this IEnumerable<T> collection)
		{
			return collection.FirstOrDefault();
		}

		public static T GetLast<T>(this IEnumerable<T> collection)
		{
			return collection.LastOrDefault();
		}

		/// <summary>
		/// Shows the sprite of that name; no name, no sprite.
		/// </summary>
		public static void AsyncLoadSprite(this Image image, string spriteName)
		{
			image.sprite = string.IsNullOrEmpty(spriteName) ? null : Resources.Load<Sprite>(spriteName);
		}

		/// <summary>
		/// Shows the picture at the URL. Pictures are art, which does not travel here: the sprite
		/// takes the URL's file name.
		/// </summary>
		public static void AsyncLoadSpriteFromURL(this Image image, string url)
		{
			image.AsyncLoadSprite(url);
		}

		/// <summary>
		/// Sets the toggle from code: its listeners see WasTouched false.
		/// </summary>
		public static void SetIsOn(this Toggle toggle, bool isOn)
		{
			_togglesSetByCode.Add(toggle);
			try
			{
				toggle.isOn = isOn;
			}
			finally
			{
				_togglesSetByCode.Remove(toggle);
			}
		}

		/// <summary>
		/// Whether the toggle's change came from the user rather than from SetIsOn.
		/// </summary>
		public static bool WasTouched(this Toggle toggle)
		{
			return !_togglesSetByCode.Contains(toggle);
		}
	}
}
