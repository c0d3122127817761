using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Holds the views of one canvas: it makes each from its prefab, keeps the reusable ones that
	/// were dismissed, and keeps top-most views in front.
	/// </summary>
	public class ViewManager : MonoBehaviour
	{
		private readonly Dictionary<string, List<ReusableView>> _reusableViews = new Dictionary<string, List<ReusableView>>();

		public GameObject CreateView(string prefabName)
		{
			var view = Instantiate(Resources.Load<GameObject>(prefabName), transform);
			foreach (Transform child in transform)
			{
				if (child.GetComponent<TopMostView>() != null)
				{
					child.SetAsLastSibling();
				}
			}
			return view;
		}

		/// <summary>
		/// A dismissed view of the prefab, brought back in front, or a new one.
		/// </summary>
		public ReusableView ReuseOrCreateView(string prefabName)
		{
			List<ReusableView> views;
			if (!_reusableViews.TryGetValue(prefabName, out views))
			{
				views = _reusableViews[prefabName] = new List<ReusableView>();
			}
			views.RemoveAll(view => view == null);
			var reused = views.Find(view => !view.gameObject.activeSelf);
			if (reused == null)
			{
				reused = CreateView(prefabName).GetComponent<ReusableView>();
				views.Add(reused);
			}
			else
			{
				reused.transform.SetAsLastSibling();
				foreach (var recyclable in reused.GetComponents<Core.IRecyclable>())
				{
					recyclable.OnReuse();
				}
			}
			return reused;
		}
	}
}
