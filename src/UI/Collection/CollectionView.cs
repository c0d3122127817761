using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Shows one element per index of its data provider, each an instance of the prefab that the
	/// provider names, under this object and named with its index. Reloading keeps the elements it
	/// already has where the provider still names their prefab, and gives them their new index; one
	/// of another prefab is replaced where it stands.
	/// </summary>
	public class CollectionView : MonoBehaviour, ICollectionView
	{
		private readonly List<ICollectionViewElement> _elements = new List<ICollectionViewElement>();
		private readonly CollectionElementSelector _elementSelector = new CollectionElementSelector();

		public ICollectionElementCallbackSubscriber ElementCallbackSubscriber { private get; set; }

		public ICollectionViewDataProvider DataProvider { private get; set; }

		public CollectionElementSelector ElementSelector
		{
			get { return _elementSelector; }
		}

		public CollectionSpatialHandler SpatialHandler { get; } = new CollectionSpatialHandler();

		/// <summary>
		/// Sets up the element of the index again.
		/// </summary>
		public void ReloadIndex(int index)
		{
			ElementCallbackSubscriber.OnSetupElement(_elements[index]);
		}

		public void ReloadData()
		{
			var count = DataProvider.GetElementsCount();
			while (_elements.Count > count)
			{
				var element = _elements[_elements.Count - 1];
				_elements.RemoveAt(_elements.Count - 1);
				ElementCallbackSubscriber.OnCleanupElement(element);
				Destroy(((Component)element).gameObject);
			}
			for (var index = 0; index < count; index++)
			{
				var replaced = index < _elements.Count && !((Component)_elements[index]).name.StartsWith(DataProvider.GetElementName(index) + " ");
				if (replaced)
				{
					Destroy(((Component)_elements[index]).gameObject);
					_elements.RemoveAt(index);
				}
				if (replaced || index == _elements.Count)
				{
					var elementObject = Instantiate(Resources.Load<GameObject>(DataProvider.GetElementName(index)), transform);
					elementObject.name = DataProvider.GetElementName(index) + " " + index;
					_elements.Insert(index, elementObject.GetComponent<ICollectionViewElement>());
				}
				_elements[index].Index = index;
				ElementCallbackSubscriber.OnSetupElement(_elements[index]);
			}
			_elementSelector.Attach(_elements);
			var layoutSubscriber = GetComponent<ICollectionViewCallbackSubscriber>();
			if (layoutSubscriber != null)
			{
				layoutSubscriber.OnCollectionLayoutComplete(this);
			}
		}
	}
}
