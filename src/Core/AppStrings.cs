using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// The game's text, from the string table: one map of key to English text whose {0}, {1}, …
	/// placeholders take the arguments.
	/// </summary>
	public class AppStrings : Singleton<AppStrings>
	{
		private const string kStringTableName = "Strings";

		private Dictionary<string, string> _strings = new Dictionary<string, string>();

		void Awake()
		{
			var table = Resources.Load<TextAsset>(kStringTableName);
			if (table != null)
			{
				_strings = JsonSerializer.Deserialize<Dictionary<string, string>>(table.text);
			}
		}

		/// <summary>
		/// A key that the table lacks comes back as itself, so the gap shows on screen.
		/// </summary>
		public string StringForKey(string key, params object[] args)
		{
			string text;
			if (!_strings.TryGetValue(key, out text))
			{
				Debug.LogWarning("No string for key " + key);
				return key;
			}
			return args.Length == 0 ? text : string.Format(text, args);
		}
	}
}
