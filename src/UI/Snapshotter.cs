using Belsavel.Core;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Stills its canvas behind a dialog: a snapshot of the views shows behind the dialog until
	/// every dialog that asked for it has gone.
	/// </summary>
	public class Snapshotter : MonoBehaviour
	{
		private const string kSnapshotName = "Snapshot";

		private GameObject _snapshot;
		private int _requests;

		public static Snapshotter MainCanvasSnapshotter
		{
			get { return ViewManagerRegistry.MainViewManager.gameObject.GetOrAddComponent<Snapshotter>(); }
		}

		public void PauseAndDisplay()
		{
			if (_snapshot == null)
			{
				_snapshot = new GameObject(kSnapshotName);
				_snapshot.transform.SetParent(transform);
			}
			_requests++;
			_snapshot.SetActive(true);
			_snapshot.transform.SetAsLastSibling();
		}

		public void ResumeAndHide()
		{
			_requests = System.Math.Max(0, _requests - 1);
			if (_requests == 0 && _snapshot != null)
			{
				_snapshot.SetActive(false);
			}
		}
	}
}
