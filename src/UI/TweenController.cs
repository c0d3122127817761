using System;
using System.Collections;
using UnityEngine;

namespace Belsavel.UI
{
	/// <summary>
	/// Plays its object's tween, such as a button's pulse, while Play is set, or once for its
	/// duration.
	/// </summary>
	public class TweenController : MonoBehaviour
	{
		public bool Play { get; set; }

		public float DurationInSeconds { get; set; }

		public void PlayOneShot(Action onComplete)
		{
			StartCoroutine(PlayOnce(onComplete));
		}

		private IEnumerator PlayOnce(Action onComplete)
		{
			var translation = GetComponent<TweenRectTranslationPoints>();
			if (translation != null)
			{
				transform.localPosition = translation.StartLocalPosition;
			}
			yield return new WaitForSeconds(DurationInSeconds);
			if (translation != null)
			{
				transform.localPosition = translation.TargetLocalPosition;
			}
			onComplete();
		}
	}
}
