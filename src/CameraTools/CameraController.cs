using System.Linq;
using UnityEngine;

namespace Belsavel.CameraTools
{
	/// <summary>
	/// Runs the camera through its states, the state components on the camera; it starts in the
	/// starting state.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class CameraController : MonoBehaviour
	{
		[SerializeField]
		private CameraStateBehaviour.CameraState _startingState;

		private CameraStateBehaviour _currentState;

		public Camera AttachedCamera
		{
			get { return GetComponent<Camera>(); }
		}

		public CameraStateBehaviour GetStartingState()
		{
			return GetState(_startingState);
		}

		public CameraStateBehaviour GetCurrentState()
		{
			return _currentState ?? GetStartingState();
		}

		public void ChangeState(CameraStateBehaviour.CameraState stateID)
		{
			_currentState = GetState(stateID);
		}

		private CameraStateBehaviour GetState(CameraStateBehaviour.CameraState stateID)
		{
			return GetComponents<CameraStateBehaviour>().First(state => state.StateID == stateID);
		}
	}
}
