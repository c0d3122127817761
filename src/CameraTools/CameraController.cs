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
		public static event System.Action OnCameraMoveStarted = delegate {};
		public static event System.Action OnCameraMoveEnded = delegate {};

		/// <summary>
		/// The layers whose objects take taps; every layer at first.
		/// </summary>
		private static LayerMask _layerMask = ~0;

		[SerializeField]
		private CameraStateBehaviour.CameraState _startingState;

		private CameraStateBehaviour _currentState;

		public static LayerMask GetLayerMask()
		{
			return _layerMask;
		}

		public static void SetLayerMask(LayerMask layerMask)
		{
			_layerMask = layerMask;
		}

		public static bool TakesTapsOnLayer(int layer)
		{
			return (_layerMask & (1 << layer)) != 0;
		}

		internal static void CameraMoveStarted()
		{
			OnCameraMoveStarted();
		}

		internal static void CameraMoveEnded()
		{
			OnCameraMoveEnded();
		}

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
