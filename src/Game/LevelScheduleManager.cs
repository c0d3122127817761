using System.Linq;
using Belsavel.Core;
using Belsavel.Levels;
using Belsavel.UI;

namespace Belsavel.Game
{
	/// <summary>
	/// The experience that reaches each level, from the game context. Experience that reaches the
	/// next level raises the user's level, with the level-up dialog from the constants' level on.
	/// </summary>
	public class LevelScheduleManager : GameContextModel<LevelDataDictionaryMessage, LevelScheduleManager>
	{
		public LevelScheduleManager()
		{
			propertyName = "LevelSchedule";
		}

		void Awake()
		{
			UserInfo.OnUserInfoChanged += HandleOnUserInfoChanged;
		}

		protected override void OnDestroy()
		{
			UserInfo.OnUserInfoChanged -= HandleOnUserInfoChanged;
			base.OnDestroy();
		}

		private int ExperienceForLevel(int level)
		{
			LevelDataMessage levelData;
			return Data != null && Data.data.TryGetValue(level, out levelData) ? levelData.experience : int.MaxValue;
		}

		/// <summary>
		/// How far the experience has come from the level toward the next, from 0 to 1; full at the
		/// last level.
		/// </summary>
		public float GetExperiencePercentage(int level, int experience)
		{
			int from = ExperienceForLevel(level);
			int to = ExperienceForLevel(level + 1);
			if (to == int.MaxValue)
			{
				return 1f;
			}
			return UnityEngine.Mathf.Clamp((float)(experience - from) / (to - from), 0f, 1f);
		}

		private void HandleOnUserInfoChanged(UserInfo.UserInfoKeyType key)
		{
			var user = UserInfo.Instance;
			if (key != UserInfo.UserInfoKeyType.Experience || Data == null || user.DisplayExperience < ExperienceForLevel(user.Level + 1))
			{
				return;
			}
			user.LevelUp(Data.data.Values.Where(level => level.experience <= user.DisplayExperience).Max(level => level.level));
			if (user.Level >= AppConstants.Instance.LevelUpDialogMinLevel)
			{
				LevelUpViewController.Present(new LevelUpViewController(), ViewPresentation.Background);
			}
		}
	}
}
