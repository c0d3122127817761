using UnityEngine;

namespace Belsavel.Game
{
	/// <summary>
	/// The HUD: the player's currencies along the top of the screen.
	/// </summary>
	public class HUDView : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _gemCounter;

		/// <summary>
		/// Where bought gems fly to.
		/// </summary>
		public Vector3 GemPosition
		{
			get { return _gemCounter.position; }
		}
	}
}
