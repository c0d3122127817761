using UnityEngine;

namespace Belsavel.InputHandling
{
	/// <summary>
	/// The one selected object: selecting another deselects it first. The active selection
	/// subscribers on an object hear when it is selected and deselected.
	/// </summary>
	public class SelectionManager : Singleton<SelectionManager>
	{
		private GameObject _selected;

		public bool IsSelected(GameObject gameObject)
		{
			return _selected != null && _selected == gameObject;
		}

		public void SelectObject(GameObject gameObject)
		{
			if (IsSelected(gameObject))
			{
				return;
			}
			if (_selected != null)
			{
				foreach (var subscriber in _selected.GetComponents<ISelectionSubscriber>())
				{
					subscriber.OnManagedDeselection();
				}
			}
			_selected = gameObject;
			foreach (var subscriber in gameObject.GetComponents<ISelectionSubscriber>())
			{
				if (subscriber.IsActive())
				{
					subscriber.OnManagedSelection();
				}
			}
		}
	}
}
