using UnityEngine;

namespace Belsavel.CameraTools
{
	/// <summary>
	/// Glides the camera, at its height and angle, until it looks at a point of the board, then
	/// hands the camera back to the state it came from.
	/// </summary>
	public class CameraStateCenter : CameraStateBehaviour
	{
		private const float kGlideSeconds = 0.25f;

		private Vector3 _from;
		private Vector3 _to;
		private float _elapsed = -1f;
		private CameraState _previousState;

		public void CenterBoardPosition(Vector3 boardPosition, CameraState previousState)
		{
			var forward = transform.forward;
			_from = transform.position;
			_to = boardPosition - forward * ((_from.y - boardPosition.y) / -forward.y);
			_previousState = previousState;
			_elapsed = 0f;
			CameraController.CameraMoveStarted();
		}

		void Update()
		{
			if (_elapsed < 0f)
			{
				return;
			}
			_elapsed += Time.deltaTime;
			float progress = Mathf.Clamp(_elapsed / kGlideSeconds, 0f, 1f);
			transform.position = _from + progress * (_to - _from);
			if (progress >= 1f)
			{
				_elapsed = -1f;
				GetComponent<CameraController>().ChangeState(_previousState);
				CameraController.CameraMoveEnded();
			}
		}
	}
}
