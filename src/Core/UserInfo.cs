using System;
using Belsavel.Core.GameContext;

namespace Belsavel.Core
{
	/// <summary>
	/// The user's level, experience, cash, favor and happiness, from the user info of the game
	/// context; each change is announced with the key that changed.
	/// </summary>
	public class UserInfo : Singleton<UserInfo>
	{
		public enum UserInfoKeyType
		{
			Level,
			Experience,
			Cash,
			FavorPoints,
			Happiness
		}

		public static event Action<UserInfoKeyType> OnUserInfoChanged = delegate {};

		private UserInfoMessage _message = new UserInfoMessage();
		private bool _loaded;

		public int Level { get { return _message.level; } }
		public float Happiness { get { return _message.happiness; } }
		public int FavorAmount { get { return _message.favorPoints; } }
		public int Cash { get { return _message.cash; } }
		public int DisplayCash { get { return _message.cash; } }
		public int DisplayFavorAmount { get { return _message.favorPoints; } }
		public int DisplayExperience { get { return _message.experience; } }

		/// <summary>
		/// Takes the user info that the game context brought, and announces what differs. The
		/// first is the user's arrival, while the rest of the game context is still loading: it
		/// changes nothing yet.
		/// </summary>
		public void Load(UserInfoMessage message)
		{
			var previous = _message;
			_message = message ?? new UserInfoMessage();
			if (!_loaded)
			{
				_loaded = true;
				return;
			}
			if (previous.level != _message.level)
			{
				OnUserInfoChanged(UserInfoKeyType.Level);
				UserLevelManager.LevelChanged(_message.level);
			}
			AnnounceIf(previous.experience != _message.experience, UserInfoKeyType.Experience);
			AnnounceIf(previous.cash != _message.cash, UserInfoKeyType.Cash);
			AnnounceIf(previous.favorPoints != _message.favorPoints, UserInfoKeyType.FavorPoints);
			AnnounceIf(previous.happiness != _message.happiness, UserInfoKeyType.Happiness);
		}

		private static void AnnounceIf(bool changed, UserInfoKeyType key)
		{
			if (changed)
			{
				OnUserInfoChanged(key);
			}
		}

		public void AddCash(int amount)
		{
			_message.cash += amount;
			OnUserInfoChanged(UserInfoKeyType.Cash);
		}

		public void AddExperience(int amount)
		{
			_message.experience += amount;
			OnUserInfoChanged(UserInfoKeyType.Experience);
		}

		/// <summary>
		/// The user reaches a new level.
		/// </summary>
		public void LevelUp(int level)
		{
			_message.level = level;
			OnUserInfoChanged(UserInfoKeyType.Level);
			UserLevelManager.LevelChanged(level);
		}

		public void AddFavorPoints(int amount)
		{
			_message.favorPoints += amount;
			OnUserInfoChanged(UserInfoKeyType.FavorPoints);
		}
	}
}
