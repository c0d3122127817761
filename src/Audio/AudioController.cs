// Stand-in for the game's sound: nothing plays here, so each sound effect that the game plays is logged by name.
using UnityEngine;

namespace Belsavel.Audio
{
	public class AudioController : Singleton<AudioController>
	{
		public void PlaySFX(string fileName, float volume, float delay)
		{
			Debug.Log("sound: " + fileName);
		}
	}
}
