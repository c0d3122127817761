using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core.API;
using Belsavel.Core.GameContext;
using Belsavel.Core.Protobuf;
using UnityEngine;

namespace Belsavel.Core
{
	/// <summary>
	/// Logs in to the server and hands each key of the game context it sends to the model that
	/// registered it; then announces the keys that were updated.
	/// </summary>
	public class GameContextController : Singleton<GameContextController>, IAPIRequestObserver
	{
		public delegate void GameContextUpdatedCallback(Dictionary<string, object> updatedKeys);

		public static event GameContextUpdatedCallback OnGameContextUpdated = delegate {};

		private readonly Dictionary<string, Func<byte[], object>> _models = new Dictionary<string, Func<byte[], object>>();
		private readonly HashSet<string> _requiredKeys = new HashSet<string>();

		public void RegisterModel(string key, bool optional, Func<byte[], object> loadData)
		{
			_models[key] = loadData;
			if (!optional)
			{
				_requiredKeys.Add(key);
			}
		}

		public void Login()
		{
			StormAPI.Instance.PerformRequest(new LoginMessage(), this);
		}

		/// <summary>
		/// Each updated key maps to the model's new data, or to null where no model reads it.
		/// </summary>
		public void UpdateGameContext(List<SerializedMessage> entries)
		{
			var updatedKeys = new Dictionary<string, object>();
			foreach (var entry in entries)
			{
				Func<byte[], object> loadData;
				updatedKeys[entry.key] = _models.TryGetValue(entry.key, out loadData) ? loadData(entry.data) : null;
			}
			OnGameContextUpdated(updatedKeys);
		}

		public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
		{
			var keys = response.gameContext.Select(entry => entry.key).ToList();
			Debug.Log("Logged in; game context: " + string.Join(", ", keys));
			foreach (var key in _requiredKeys.Except(keys))
			{
				Debug.LogWarning("The game context lacks " + key);
			}
		}

		public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
		{
			Debug.LogWarning("Login failed: " + response.errorMessage);
		}
	}
}
