/*
 * Centers the camera so that the transform ends up under a given screen point rather than at
 * screen center. It projects the screen point and the screen center onto the ground through the
 * scene's CameraBoundaryChecker and shifts the transform's position by their difference. It then
 * drives the controller's center-position state in the same way as the plain centering action, and
 * Stop restores the starting state.
 */
using System;
using UnityEngine;
using Belsavel.CameraTools;

namespace Belsavel.Actions
{
	public class GameActionCenterCameraOnTransformOnScreenPoint : IGameAction
	{
		private Transform _transform;
		/// <summary>
		/// Stored from a Vector2, so z is always 0; only x and y are used.
		/// </summary>
		private Vector3 _screenPoint;

		public GameActionCenterCameraOnTransformOnScreenPoint(Transform transform, Vector2 screenPoint)
		{
			_transform = transform;
			_screenPoint = screenPoint;
		}

		public void Execute()
		{
			if (_transform == null)
			{
				return;
			}

			Vector3 offset = Vector3.zero;
			CameraBoundaryChecker cameraBoundaryChecker = UnityEngine.Object.FindObjectOfType<CameraBoundaryChecker>();
			// With no CameraBoundaryChecker in the scene the offset stays zero, and the camera
			// simply centers on the transform.
			if(cameraBoundaryChecker)
			{
				// The stored y is mirrored against the screen height before projection, e.g. with
				// a height of 1080, a y of 100 becomes 980.
				Vector3 positionGround = cameraBoundaryChecker.GroundPositionFromScreenPoint(new Vector2(_screenPoint.x, Screen.height - _screenPoint.y));
				Vector3 screenCenterGround = cameraBoundaryChecker.GroundPositionFromScreenPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
				// Centering on position + (center − point) moves the ground under the screen point
				// onto the transform, as long as the camera only translates.
				offset = screenCenterGround - positionGround;
			}

			var cameraController = Camera.main.GetComponent<CameraController>();
			var currentState = cameraController.GetCurrentState().GetStateID();
			cameraController.ChangeState(CameraStateBehaviour.CameraState.CenterPosition);
			((CameraStateCenter)cameraController.GetCurrentState()).CenterBoardPosition( _transform.position + offset, currentState);
		}

		public void Stop ()
		{
			var cameraController = Camera.main.GetComponent<CameraController>();
			cameraController.ChangeState(cameraController.GetStartingState().StateID);
		}

		public void Undo()
		{
		
		}
	}
}
