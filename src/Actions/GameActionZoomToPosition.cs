using System;
using System.Collections;
using Belsavel.CameraTools;
using UnityEngine;

namespace Belsavel.Actions
{
	/// <summary>
	/// Moves the camera to a position, and back to where it stood before the first zoom, each
	/// over a short glide. An undo without a zoom first leaves the camera where it is.
	/// </summary>
	public class GameActionZoomToPosition : IGameAction
	{
		private const float kGlideSeconds = 0.3f;

		/// <summary>
		/// Raised when the camera has glided back.
		/// </summary>
		public static event Action CameraUndoZoomedToPositionFinished = delegate { };

		private static Vector3? _zoomedOutPosition;
		private static Coroutine _glide;

		private readonly Vector3 _position;

		public GameActionZoomToPosition(Vector3 position)
		{
			_position = position;
		}

		public void Execute()
		{
			var camera = Camera.main.transform;
			if (_zoomedOutPosition == null)
			{
				_zoomedOutPosition = camera.position;
			}
			Glide(_position, null);
		}

		public void Undo()
		{
			var target = _zoomedOutPosition ?? Camera.main.transform.position;
			_zoomedOutPosition = null;
			Glide(target, () => CameraUndoZoomedToPositionFinished());
		}

		private static void Glide(Vector3 target, Action onArrived)
		{
			var controller = Camera.main.GetComponent<CameraController>();
			controller.StopCoroutine(_glide);
			_glide = controller.StartCoroutine(GlideTo(controller.transform, target, onArrived));
		}

		private static IEnumerator GlideTo(Transform camera, Vector3 target, Action onArrived)
		{
			var start = camera.position;
			for (var elapsed = 0f; elapsed < kGlideSeconds; elapsed += Time.deltaTime)
			{
				camera.position = Vector3.Lerp(start, target, elapsed / kGlideSeconds);
				yield return null;
			}
			camera.position = target;
			if (onArrived != null)
			{
				onArrived();
			}
		}
	}
}
