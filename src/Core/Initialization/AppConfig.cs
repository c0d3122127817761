using UnityEngine;

namespace Belsavel.Core.Initialization
{
	/// <summary>
	/// The app's settings, from Resources/App/AppConfig.
	/// </summary>
	public class AppConfig : ScriptableObject
	{
		private const string kResourcePath = "App/AppConfig";

		public enum BuildEnvironment
		{
			PROD
		}

		public enum Brand
		{
			BELSAVEL_STUDIOS
		}

		private static AppConfig _instance;

		/// <summary>
		/// The server's address, ending in a slash.
		/// </summary>
		public string serverUrl;
		public string userId;

		public static AppConfig Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load<AppConfig>(kResourcePath);
				}
				return _instance;
			}
		}
	}
}
