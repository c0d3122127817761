using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Moves its object from one local position to another while its tween plays.
	/// </summary>
	public class TweenRectTranslationPoints : MonoBehaviour
	{
		public Vector3 StartLocalPosition { get; set; }

		public Vector3 TargetLocalPosition { get; set; }
	}
}
