using UnityEngine;
using UnityEngine.EventSystems;

namespace Belsavel.Audio
{
	/// <summary>
	/// Plays its sound when its button is clicked.
	/// </summary>
	public class AudioButtonClick : MonoBehaviour, IPointerClickHandler
	{
		public string AudioFileName { get; set; }

		public void OnPointerClick(PointerEventData eventData)
		{
			AudioController.Instance.PlaySFX(AudioFileName, 1f, 0f);
		}
	}
}
