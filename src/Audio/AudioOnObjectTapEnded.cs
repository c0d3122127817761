using UnityEngine;

namespace Belsavel.Audio
{
	/// <summary>
	/// Plays its sound when its object is tapped.
	/// </summary>
	public class AudioOnObjectTapEnded : MonoBehaviour
	{
		public string AudioFilename;

		void OnObjectTapEnded()
		{
			if (!string.IsNullOrEmpty(AudioFilename))
			{
				AudioController.Instance.PlaySFX(AudioFilename, 1f, 0f);
			}
		}
	}
}
