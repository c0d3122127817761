using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// A view that shows and hides through its ViewShowHideHelper, and hears its own dismissal.
	/// </summary>
	[RequireComponent(typeof(ViewShowHideHelper))]
	public abstract class ShowHideView : MonoBehaviour, IViewDismissSubscriber
	{
		void Awake()
		{
			SubscribeToViewEvents(this);
		}

		public void Show()
		{
			GetComponent<ViewShowHideHelper>().DoShowView();
		}

		public void Hide()
		{
			GetComponent<ViewShowHideHelper>().DoHideView();
		}

		public void SubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			GetComponent<ViewShowHideHelper>().Subscribe(subscriber);
		}

		public void UnsubscribeToViewEvents(IViewEventSubscriber subscriber)
		{
			GetComponent<ViewShowHideHelper>().Unsubscribe(subscriber);
		}

		public abstract void OnViewDismiss(GameObject view);
	}
}
