// Stand-in for the Soomla Profile social sign-in: it signs in the user named in App/SoomlaProfile.json, whose friends are listed there; only a test may make a sign-in fail or be cancelled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
		public static event Action<Provider> OnLogoutFinished = delegate { };
		public static event Action<Provider, List<UserProfile>, string> OnGetContactsFinished = delegate { };
		public static event Action<Provider, string, string> OnGetContactsFailed = delegate { };

		internal static void LoginStarted(Provider provider, string payload) {
			OnLoginStarted?.Invoke(provider, payload);
		}

		internal static void LoginFinished(UserProfile profile, string payload) {
			OnLoginFinished?.Invoke(profile, payload);
		}

		internal static void LoginFailed(Provider provider, string message, string payload) {
			OnLoginFailed?.Invoke(provider, message, payload);
		}

		internal static void LoginCancelled(Provider provider, string payload) {
			OnLoginCancelled?.Invoke(provider, payload);
		}

		internal static void GetContactsFinished(Provider provider, List<UserProfile> contacts, string payload) {
			OnGetContactsFinished?.Invoke(provider, contacts, payload);
		}

		internal static void GetContactsFailed(Provider provider, string message, string payload) {
			OnGetContactsFailed?.Invoke(provider, message, payload);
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

		private static bool _loggedIn;

		public static bool IsLoggedIn(Provider provider) {
			return _loggedIn;
		}

		public static void Login(Provider provider, string payload = "") {
			ProfileEvents.LoginStarted(provider, payload);
			Later(() => Respond(provider, payload));
		}

		/// <summary>
		/// The signed-in user's friends, as the settings list them; a sign-in that fails fails here too.
		/// </summary>
		public static void GetContacts(Provider provider, string payload = "") {
			Later(() => {
				if (OutcomeInTests == Outcome.Fails) {
					ProfileEvents.GetContactsFailed(provider, "The friends could not be had.", payload);
				}
				else {
					ProfileEvents.GetContactsFinished(provider, Settings().GetProperty("friends").EnumerateArray().Select(friend => Profile(provider, friend)).ToList(), payload);
				}
			});
		}

		/// <summary>
		/// The requests sent to friends, each with its friends and its title, as the provider would
		/// deliver them.
		/// </summary>
		internal static List<(List<string> to, string title, string message)> SentRequests { get; } = new List<(List<string>, string, string)>();

		public static void SendRequest(Provider provider, List<string> to, string title, string message) {
			SentRequests.Add((to, title, message));
		}

		private static void Later(Action answer) {
			var later = new GameObject("SoomlaProfileAnswer").AddComponent<Answer>();
			later.StartCoroutine(later.AnswerLater(answer));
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
					_loggedIn = true;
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
			public IEnumerator AnswerLater(Action answer) {
				yield return new WaitForSeconds(kAnswerSeconds);
				answer();
				Destroy(gameObject);
			}
		}
	}
}
