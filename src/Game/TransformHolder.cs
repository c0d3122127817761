using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// Marks a point of a model, such as where food stands on an appliance or a counter.
	/// </summary>
	public class TransformHolder : MonoBehaviour
	{
		public Transform transformRef;

		/// <summary>
		/// The point that the model or one of its children marks, or null.
		/// </summary>
		public static Transform GetTransformReference(GameObject model)
		{
			var holder = model.GetComponentInChildren<TransformHolder>();
			return holder == null ? null : holder.transformRef;
		}
	}
}
