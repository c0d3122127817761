using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Marks a view that stays in front of the views that come after it.
	/// </summary>
	public class TopMostView : MonoBehaviour
	{
		void OnEnable()
		{
			transform.SetAsLastSibling();
		}
	}
}
