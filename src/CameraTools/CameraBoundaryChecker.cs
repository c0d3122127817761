using UnityEngine;

namespace Belsavel.CameraTools
{
	/// <summary>
	/// Finds where the camera's view meets the ground.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class CameraBoundaryChecker : MonoBehaviour
	{
		/// <summary>
		/// The point of the ground plane (y = 0) seen at the screen point.
		/// </summary>
		public Vector3 GroundPositionFromScreenPoint(Vector2 screenPoint)
		{
			var ray = GetComponent<Camera>().ScreenPointToRay(screenPoint);
			return ray.GetPoint(-ray.origin.y / ray.direction.y);
		}
	}
}
