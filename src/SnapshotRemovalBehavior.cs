using Belsavel.UI;
using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// Takes the main canvas's snapshot away once its dialog is dismissed.
	/// </summary>
	public class SnapshotRemovalBehavior : MonoBehaviour, IViewDismissSubscriber
	{
		void Awake()
		{
			GetComponent<ViewShowHideHelper>().Subscribe(this);
		}

		public void OnViewDismiss(GameObject view)
		{
			GetComponent<ViewShowHideHelper>().Unsubscribe(this);
			Snapshotter.MainCanvasSnapshotter.ResumeAndHide();
		}
	}
}
