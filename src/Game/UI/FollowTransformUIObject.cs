using UnityEngine;

namespace Belsavel.Game.UI
{
	/// <summary>
	/// Keeps a view beside a board object as the object moves.
	/// </summary>
	public class FollowTransformUIObject : MonoBehaviour
	{
		public Transform TargetTransform { get; set; }

		void LateUpdate()
		{
			if (TargetTransform != null)
			{
				transform.position = TargetTransform.position;
			}
		}
	}
}
