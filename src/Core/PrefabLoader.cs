using System;
using System.Collections;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Loads prefabs as coroutines on this loader, the object coming a frame later; stopping the
	/// loader's coroutines cancels the loads still pending.
	/// </summary>
	public class PrefabLoader : MonoBehaviour
	{
		public void InstantiateObject(string prefabName, Action<GameObject> onLoaded)
		{
			StartCoroutine(Load(prefabName, onLoaded));
		}

		/// <summary>
		/// Loads the prefab with the loader of the parent, and puts the object under it.
		/// </summary>
		public static void InstantiateOnObject(GameObject parent, string prefabName, Action<GameObject> onLoaded)
		{
			parent.GetOrAddComponent<PrefabLoader>().InstantiateObject(prefabName, loaded => {
				loaded.transform.SetParent(parent.transform);
				onLoaded(loaded);
			});
		}

		private IEnumerator Load(string prefabName, Action<GameObject> onLoaded)
		{
			yield return null;
			onLoaded(Instantiate(Resources.Load<GameObject>(prefabName)));
		}
	}
}
