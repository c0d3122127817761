using UnityEngine;

namespace Belsavel.Tutorials
{
	/// <summary>
	/// When an action's dialog lets the tutorial go on: once the player has dismissed it, or, with
	/// an auto advance time, that long after the timer started.
	/// </summary>
	public class TutorialActionDialogInfo
	{
		private readonly ITutorialActionDialogDataSource _dataSource;
		private readonly float _autoAdvanceTime;
		private float? _autoAdvanceStartTime;

		public TutorialActionDialogInfo(TutorialActionMessage message, ITutorialActionDialogDataSource dataSource)
		{
			_dataSource = dataSource;
			_autoAdvanceTime = message.autoAdvanceTime;
		}

		public void StartAutoAdvanceTimer()
		{
			_autoAdvanceStartTime = Time.time;
		}

		public bool IsExitConditionMet()
		{
			if (_dataSource.IsViewDismissed)
			{
				return true;
			}
			return _autoAdvanceTime > 0 && _autoAdvanceStartTime.HasValue && Time.time - _autoAdvanceStartTime.Value >= _autoAdvanceTime;
		}
	}
}
