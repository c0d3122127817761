/*
 * Centers the main camera on a transform plus a world-space offset by switching the camera
 * controller into its center-position state and handing that state the target point. The state
 * that was active before the switch is passed along with the target. Stop puts the controller back
 * into its starting state, and Undo does nothing.
 */
using System.Runtime.InteropServices;
using Belsavel.CameraTools;
using UnityEngine;


namespace Belsavel.Actions
{
	public class GameActionCenterCameraOnTransform : IGameAction
	{
		private Transform _transform;
		private Vector3 _offset;

		// Offset is in World space
		public GameActionCenterCameraOnTransform(Transform transform, [Optional] Vector3 offset)
		{
			_transform = transform;
			_offset = offset;
		}

		public void Execute()
		{
			// A destroyed Unity object also compares equal to null here, so a removed target
			// leaves the camera untouched.
			if (_transform == null)
			{
				return;
			}

			var cameraController = Camera.main.GetComponent<CameraController>();
			// The previous state ID must be read before ChangeState, because afterwards
			// GetCurrentState returns the center state.
			var currentState = cameraController.GetCurrentState().GetStateID();
			cameraController.ChangeState(CameraStateBehaviour.CameraState.CenterPosition);
			((CameraStateCenter)cameraController.GetCurrentState()).CenterBoardPosition(_transform.position + _offset, currentState);
		}

		public void Stop()
		{
			var cameraController = Camera.main.GetComponent<CameraController>();
			cameraController.ChangeState(cameraController.GetStartingState().StateID);
		}

		public void Undo()
		{
		
		}
	}
}
