using System.Collections;
using Belsavel.Core.Initialization;
using UnityEngine;

namespace Belsavel.Core.API
{
	/// <summary>
	/// Sends requests to the game's server, at the address of the app's settings, and hands the
	/// answer to the observer. Game context keys in the answer reach the models first.
	/// </summary>
	public class StormAPI : Singleton<StormAPI>
	{
		private const string kRequestPath = "api/";

		public void PerformRequest(IAPIRequest request, IAPIRequestObserver observer)
		{
			StartCoroutine(Perform(request, observer));
		}

		private IEnumerator Perform(IAPIRequest request, IAPIRequestObserver observer)
		{
			var config = AppConfig.Instance;
			request.RequestMessage = new RequestMessage { userId = config.userId };
			using (var httpRequest = new HttpRequest(config.serverUrl + kRequestPath + request.GetSerializationKey(), request.Serialize()))
			{
				httpRequest.Start();
				yield return httpRequest;

				var response = new ResponseMessage();
				if (httpRequest.Bytes != null)
				{
					response.Deserialize(httpRequest.Bytes);
				}
				if (httpRequest.HasError && !response.HasError)
				{
					response.errorMessage = httpRequest.ErrorMessage;
				}
				if (response.HasError)
				{
					observer.OnAPIRequestError(request, response);
					yield break;
				}
				TimeUtils.SyncServerTime(response.serverTime);
				if (response.gameContext.Count > 0)
				{
					GameContextController.Instance.UpdateGameContext(response.gameContext);
				}
				observer.OnAPIRequestSuccess(request, response);
			}
		}
	}
}
