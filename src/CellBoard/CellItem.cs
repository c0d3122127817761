using Belsavel.Core;
using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// The part of a cell that shows its item: the item's model, once loaded.
	/// </summary>
	public class CellItem : MonoBehaviour
	{
		public GameObject LoadedItem { get; private set; }

		public void Load(string prefabName, System.Action onLoaded)
		{
			gameObject.GetOrAddComponent<PrefabLoader>().InstantiateObject(prefabName, loaded => {
				loaded.transform.SetParent(transform);
				LoadedItem = loaded;
				onLoaded();
			});
		}
	}
}
