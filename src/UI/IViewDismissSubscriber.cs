using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told when the view has hidden and is done.
	/// </summary>
	public interface IViewDismissSubscriber : IViewEventSubscriber
	{
		void OnViewDismiss(GameObject view);
	}
}
