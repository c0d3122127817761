using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told when the view begins to hide.
	/// </summary>
	public interface IViewHideBeginSubscriber : IViewEventSubscriber
	{
		void OnViewHideBegin(GameObject view);
	}
}
