// Stand-in for the Soomla Profile social sign-in: it signs in the user named in App/SoomlaProfile.json, whose friends are listed there; only a test may make a sign-in fail or be cancelled.
using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;

namespace Soomla.Profile {

	public enum Provider {
		FACEBOOK
	}

	public class UserProfile {
		public Provider Provider { get; internal set; }
		public string ProfileId { get; internal set; }
		public string FirstName { get; internal set; }
		public string LastName { get; internal set; }
	}

	/// <summary>
	/// What the sign-in tells, as it happens.
	/// </summary>
	public static class ProfileEvents {
		public static event Action<Provider, string> OnLoginStarted = delegate { };
		public static event Action<UserProfile, string> OnLoginFinished = delegate { };
		public static event Action<Provider, string, string> OnLoginFailed = delegate { };
		public static event Action<Provider, string> OnLoginCancelled = delegate { };

		internal static void LoginStarted(Provider provider, string payload) {
			OnLoginStarted(provider, payload);
		}

		internal static void LoginFinished(UserProfile profile, string payload) {
			OnLoginFinished(profile, payload);
		}

		internal static void LoginFailed(Provider provider, string message, string payload) {
			OnLoginFailed(provider, message, payload);
		}

		internal static void LoginCancelled(Provider provider, string payload) {
			OnLoginCancelled(provider, payload);
		}
	}

	/// <summary>
	/// Signs in with the provider; the answer comes half a second later, as the provider's would.
	/// </summary>
	public static class SoomlaProfile {
		private const string kSettings = "App/SoomlaProfile";
		private const float kAnswerSeconds = 0.5f;

		internal enum Outcome {
			SignsIn,
			Fails,
			IsCancelled
		}

		/// <summary>
		/// Set by a test alone.
		/// </summary>
		internal static Outcome OutcomeInTests { get; set; }

		public static void Login(Provider provider, string payload = "") {
			ProfileEvents.LoginStarted(provider, payload);
			var answer = new GameObject("SoomlaProfileLogin").AddComponent<Answer>();
			answer.StartCoroutine(answer.AnswerLater(provider, payload));
		}

		private static void Respond(Provider provider, string payload) {
			switch (OutcomeInTests) {
				case Outcome.Fails:
					ProfileEvents.LoginFailed(provider, "The sign-in failed.", payload);
					break;
				case Outcome.IsCancelled:
					ProfileEvents.LoginCancelled(provider, payload);
					break;
				default:
					ProfileEvents.LoginFinished(Profile(provider, Settings().GetProperty("user")), payload);
					break;
			}
		}

		private static JsonElement Settings() {
			return JsonDocument.Parse(Resources.Load<TextAsset>(kSettings).text).RootElement;
		}

		private static UserProfile Profile(Provider provider, JsonElement entry) {
			return new UserProfile {
				Provider = provider,
				ProfileId = entry.GetProperty("id").GetString(),
				FirstName = entry.GetProperty("firstName").GetString(),
				LastName = entry.GetProperty("lastName").GetString()
			};
		}

		private class Answer : MonoBehaviour {
			public IEnumerator AnswerLater(Provider provider, string payload) {
				yield return new WaitForSeconds(kAnswerSeconds);
				Respond(provider, payload);
				Destroy(gameObject);
			}
		}
	}
}
