using System;
using Belsavel.Core;
using Belsavel.Currency;
using Belsavel.Game;
using Belsavel.UI;
using Soomla.Profile;
using UnityEngine;

namespace Belsavel.Social
{
	/// <summary>
	/// Signs the user in to Facebook, with the processing dialog while the sign-in runs, which also
	/// tells a failed sign-in; a signed-in user is connected, and is linked on the server. The first
	/// link brings the login bonus, once on this device. A link the server refuses goes to the
	/// failure callback.
	/// </summary>
	public class FacebookHelper : Singleton<FacebookHelper>
	{
		private const string kIncentiveAwardedKey = "FBLoginIncentiveAwarded";

		private Action _success;
		private Action<string> _failure;

		public bool IsConnected
		{
			get { return SoomlaProfile.IsLoggedIn(Provider.FACEBOOK); }
		}

		public bool ShouldAwardLoginIncentive()
		{
			return PlayerPrefs.GetInt(kIncentiveAwardedKey, 0) == 0;
		}

		/// <summary>
		/// Shows the picture at the link on the image, or the default picture where there is no link.
		/// </summary>
		public System.Collections.IEnumerator DownloadProfileImage(string url, UnityEngine.UI.Image image, string defaultImage)
		{
			if (string.IsNullOrEmpty(url))
			{
				image.AsyncLoadSprite(defaultImage);
			}
			else
			{
				image.AsyncLoadSpriteFromURL(url);
			}
			yield break;
		}

		public string GraphProfilePictureUrlForFbuid(string fbuid, string type)
		{
			return "https://graph.facebook.com/" + fbuid + "/picture?type=" + type;
		}

		public void Login(Action success, Action<string> failure)
		{
			_success = success;
			_failure = failure;
			ProfileEvents.OnLoginFinished += HandleLoginFinished;
			ProfileEvents.OnLoginFailed += HandleLoginEnded;
			ProfileEvents.OnLoginCancelled += HandleLoginEnded;
			FBLoginProcessingViewController.Present(new FBLoginProcessingViewController(), ViewPresentation.Immediate);
			SoomlaProfile.Login(Provider.FACEBOOK);
		}

		private void StopListening()
		{
			ProfileEvents.OnLoginFinished -= HandleLoginFinished;
			ProfileEvents.OnLoginFailed -= HandleLoginEnded;
			ProfileEvents.OnLoginCancelled -= HandleLoginEnded;
		}

		private void HandleLoginEnded(Provider provider, string message, string payload)
		{
			StopListening();
		}

		private void HandleLoginEnded(Provider provider, string payload)
		{
			StopListening();
		}

		private void HandleLoginFinished(UserProfile profile, string payload)
		{
			StopListening();
			FBLoginLinker.Link(profile.ProfileId, HandleLinked, message => {
				if (_failure != null)
				{
					_failure(message);
				}
			});
		}

		private void HandleLinked()
		{
			if (ShouldAwardLoginIncentive())
			{
				PlayerPrefs.SetInt(kIncentiveAwardedKey, 1);
				CurrencyManager.Instance.AddCurrency(AppConstants.Instance.FacebookInitialLoginBonusFavor, CurrencyManager.CurrencyType.FAVORPOINTS);
				FBLoginRewardViewController.Present(new FBLoginRewardViewController(), ViewPresentation.Immediate);
			}
			if (_success != null)
			{
				_success();
			}
		}
	}
}
