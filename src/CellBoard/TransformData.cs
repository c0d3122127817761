using UnityEngine;

namespace Belsavel.CellBoard
{
	/// <summary>
	/// Where a cell stood, or is to stand: its position and rotation.
	/// </summary>
	public class TransformData
	{
		public readonly Vector3 position;
		public readonly Quaternion rotation;

		public TransformData(Transform transform)
		{
			position = transform.position;
			rotation = transform.rotation;
		}
	}
}
