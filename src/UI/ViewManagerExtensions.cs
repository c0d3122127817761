using System;
using UnityEngine;

namespace Belsavel.UI
{
	public static class ViewManagerExtensions
	{
		/// <summary>
		/// Makes a view from the prefab and hands on its component of the type.
		/// </summary>
		public static void Create<T>(this ViewManager viewManager, string prefabName, Action<T> onCreated) where T : Component
		{
			onCreated(viewManager.CreateView(prefabName).GetComponent<T>());
		}

		/// <summary>
		/// As Create, but a dismissed view of the prefab comes back where there is one.
		/// </summary>
		public static void ReuseOrCreate<T>(this ViewManager viewManager, string prefabName, Action<T> onCreated) where T : Component
		{
			onCreated(viewManager.ReuseOrCreateView(prefabName).GetComponent<T>());
		}
	}
}
