using System;
using Belsavel.Core.API;

namespace Belsavel.Core
{
	/// <summary>
	/// Links the user to the Facebook account they signed in with, on the server; once it is linked
	/// the game is told.
	/// </summary>
	public static class FBLoginLinker
	{
		/// <summary>
		/// Raised with the ids of the app requests that wait for the user.
		/// </summary>
		public static event Action<string[]> OnServerFBLoginSuccess = delegate {};

		public static void Link(string fbuid, Action linked, Action<string> failed)
		{
			StormAPI.Instance.PerformRequest(new FBLoginLinkMessage { fbuid = fbuid }, new Observer(linked, failed));
		}

		private class Observer : IAPIRequestObserver
		{
			private readonly Action _linked;
			private readonly Action<string> _failed;

			public Observer(Action linked, Action<string> failed)
			{
				_linked = linked;
				_failed = failed;
			}

			public void OnAPIRequestSuccess(IAPIRequest request, ResponseMessage response)
			{
				OnServerFBLoginSuccess(new string[0]);
				_linked();
			}

			public void OnAPIRequestError(IAPIRequest request, ResponseMessage response)
			{
				_failed(response == null ? "" : response.errorMessage);
			}
		}
	}
}
