using System;

namespace Belsavel
{
	/// <summary>
	/// Announces the user's new level whenever it changes.
	/// </summary>
	public static class UserLevelManager
	{
		public static event Action<int> OnUserLevelChanged = delegate {};

		public static void LevelChanged(int level)
		{
			OnUserLevelChanged(level);
		}
	}
}
