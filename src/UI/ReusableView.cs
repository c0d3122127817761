using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A view that its view manager keeps once dismissed, to show again: its recyclable
	/// components are stored on dismiss and reused when it comes back.
	/// </summary>
	public class ReusableView : ShowHideView
	{
		public override void OnViewDismiss(GameObject view)
		{
			foreach (var recyclable in GetComponents<IRecyclable>())
			{
				recyclable.OnStore();
			}
		}
	}
}
