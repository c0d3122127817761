using System;
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel
{
	/// <summary>
	/// Counts down on its label, as minutes and seconds; once at zero it shows the complete text,
	/// if there is one, and calls back.
	/// </summary>
	[RequireComponent(typeof(FontController))]
	public class CountdownLabel : MonoBehaviour
	{
		private long _seconds;
		private long _endTime;
		private string _format;
		private string _completeText;
		private Action _onComplete;
		private bool _running;

		/// <summary>
		/// The format takes the time left as {0}; null shows the time alone.
		/// </summary>
		public void SetupCountdown(long seconds, string format, string completeText, Action onComplete)
		{
			_seconds = seconds;
			_format = format ?? "{0}";
			_completeText = completeText;
			_onComplete = onComplete;
		}

		public void RestartCountdown()
		{
			_endTime = TimeUtils.Now + _seconds;
			_running = true;
			Update();
		}

		private void Update()
		{
			if (!_running)
			{
				return;
			}
			var left = Math.Max(0, _endTime - TimeUtils.Now);
			GetComponent<FontController>().text = left == 0 && _completeText != null
				? _completeText
				: string.Format(_format, string.Format("{0}:{1:00}", left / 60, left % 60));
			if (left == 0)
			{
				_running = false;
				if (_onComplete != null)
				{
					_onComplete();
				}
			}
		}
	}
}
