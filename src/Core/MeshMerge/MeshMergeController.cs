using UnityEngine;

namespace Belsavel.Core.MeshMerge
{
	/// <summary>
	/// Merging a cell's meshes is the renderer's business; nothing renders here, so the controller
	/// only keeps whether merging is on, off while the cell is edited.
	/// </summary>
	public class MeshMergeController : MonoBehaviour
	{
		public bool IsMerged { get; private set; } = true;

		public void DisableMerge()
		{
			IsMerged = false;
		}

		public void ReenableMerge()
		{
			IsMerged = true;
		}
	}
}
