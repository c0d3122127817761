using Belsavel.UI;
using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// A view that goes away once dismissed.
	/// </summary>
	public class Dialog : ShowHideView
	{
		public override void OnViewDismiss(GameObject view)
		{
			Destroy(gameObject);
		}
	}
}
