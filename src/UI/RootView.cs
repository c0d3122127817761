using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// The view under all others, such as the HUD: it replaces the root of its canvas.
	/// </summary>
	public class RootView : ShowHideView
	{
		public void ReplaceRoot()
		{
			transform.SetSiblingIndex(0);
			Show();
		}

		public override void OnViewDismiss(GameObject view)
		{
		}
	}
}
