using System;
using Belsavel.Core;
using Belsavel.Game;
using UnityEngine;

namespace Belsavel.Items
{
	/// <summary>
	/// Makes an item's model under this object, such as food on an appliance or a counter.
	/// </summary>
	public class ItemInstantiator : MonoBehaviour
	{
		public void InstantiateItem(int itemId, Action<GameObject> onInstantiated)
		{
			var item = AppItemList.Instance.LoadById(itemId);
			if (item == null || item.CellBoardItem == null || string.IsNullOrEmpty(item.CellBoardItem.prefab))
			{
				return;
			}
			PrefabLoader.InstantiateOnObject(gameObject, item.CellBoardItem.prefab, onInstantiated);
		}
	}
}
