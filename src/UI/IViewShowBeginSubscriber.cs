using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Told when the view begins to show.
	/// </summary>
	public interface IViewShowBeginSubscriber : IViewEventSubscriber
	{
		void OnViewShowBegin(GameObject view);
	}
}
