using UnityEngine;

namespace Belsavel.CameraTools
{
	/// <summary>
	/// One state of the camera controller, a component on the camera named by its state id; the
	/// plain one holds the camera where it is.
	/// </summary>
	public class CameraStateBehaviour : MonoBehaviour
	{
		public enum CameraState
		{
			Idle,
			CenterPosition
		}

		[SerializeField]
		private CameraState _stateID;

		public CameraState StateID
		{
			get { return _stateID; }
		}

		public CameraState GetStateID()
		{
			return _stateID;
		}
	}
}
