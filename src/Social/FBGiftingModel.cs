using System;
using System.Collections.Generic;
using System.Linq;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.Levels;
using Belsavel.UI;
using Soomla.Profile;

namespace Belsavel.Social
{
	/// <summary>
	/// The user's Facebook friends: those who play, with their levels, as the server lists them, and
	/// the others, to invite, from the sign-in, once a request to them has timed out.
	/// </summary>
	public class FBGiftingModel : GameContextModel<LevelsLeaderboardMessage, FBGiftingModel>
	{
		public static event Action SocialChanged = delegate {};

		private readonly Dictionary<string, long> _requestableAt = new Dictionary<string, long>();

		public FBGiftingModel()
		{
			propertyName = "LevelsLeaderboard";
		}

		private List<LevelsLeaderboardFriendMessage> Players
		{
			get { return Data == null ? new List<LevelsLeaderboardFriendMessage>() : Data.friends; }
		}

		public List<IFBUserProfile> AvailableFriendsPlayingGame()
		{
			return Players.Select(friend => (IFBUserProfile)new FacebookFriendProfile(friend.fbuid, friend.name, friend.level)).ToList();
		}

		/// <summary>
		/// The friends who do not play yet. Each request hears one answer of the sign-in.
		/// </summary>
		public void RequestSendableInvitableFriends(Action<List<IFBUserProfile>> success, Action<string> failure)
		{
			Action<Provider, List<UserProfile>, string> finished = null;
			Action<Provider, string, string> failed = null;
			Action stopListening = () => {
				ProfileEvents.OnGetContactsFinished -= finished;
				ProfileEvents.OnGetContactsFailed -= failed;
			};
			finished = (provider, contacts, payload) => {
				stopListening();
				success(contacts.Where(contact => IsRequestable(contact.ProfileId) && !Players.Exists(friend => friend.fbuid == contact.ProfileId))
					.Select(contact => (IFBUserProfile)new FacebookFriendProfile(contact.ProfileId, contact.FirstName + " " + contact.LastName, 0))
					.ToList());
			};
			failed = (provider, message, payload) => {
				stopListening();
				failure(message);
			};
			ProfileEvents.OnGetContactsFinished += finished;
			ProfileEvents.OnGetContactsFailed += failed;
			SoomlaProfile.GetContacts(Provider.FACEBOOK);
		}

		private bool IsRequestable(string fbuid)
		{
			long requestableAt;
			return !_requestableAt.TryGetValue(fbuid, out requestableAt) || requestableAt <= TimeUtils.Now;
		}

		/// <summary>
		/// The gifts that wait to be accepted.
		/// </summary>
		public List<GiftMessage> AcceptAndResendGiftEntries()
		{
			return UserGiftList.Instance.Data == null ? null : UserGiftList.Instance.Data.gifts.ToList();
		}

		/// <summary>
		/// Sends each requesting friend the gift they asked for; their requests are done with.
		/// </summary>
		public void SendGifts(List<GiftMessage> requests, string title, string message)
		{
			SoomlaProfile.SendRequest(Provider.FACEBOOK, requests.Select(request => request.senderFbuid).Distinct().ToList(), title, message);
			UserGiftList.Instance.Data.requests.RemoveAll(requests.Contains);
			SocialChanged();
		}

		/// <summary>
		/// The friends' requests for gifts that wait for the user.
		/// </summary>
		public List<GiftMessage> RequestEntries()
		{
			return UserGiftList.Instance.Data == null ? new List<GiftMessage>() : UserGiftList.Instance.Data.requests.ToList();
		}

		/// <summary>
		/// Accepts the gifts, each granted, and sends one back to each sender; tells how many came.
		/// A gift of social points past their cap stays, and the limit is told.
		/// </summary>
		public void AcceptAndResendGifts(HashSet<string> giftIds, Action<int, int> grant, string title, string message, Action<string> failure, Action<int> received, Action limitReached)
		{
			var gifts = UserGiftList.Instance.Data.gifts;
			var accepted = new List<GiftMessage>();
			var limited = false;
			foreach (var gift in gifts.Where(gift => giftIds.Contains(gift.giftId)))
			{
				if (gift.itemId == AppConstants.Instance.SocialPointsItemId && AppUserInfo.Instance.SocialPoint + gift.itemQuantity > AppConstants.Instance.SocialPointsCap)
				{
					limited = true;
					continue;
				}
				grant(gift.itemId, gift.itemQuantity);
				accepted.Add(gift);
			}
			SoomlaProfile.SendRequest(Provider.FACEBOOK, accepted.Select(gift => gift.senderFbuid).Distinct().ToList(), title, message);
			gifts.RemoveAll(accepted.Contains);
			Core.ChangeEvents.ChangeEventController.Instance.AddChangeEvent(new Game.ChangeEvents.AcceptGiftsChangeEventMessage(accepted.Select(gift => gift.giftId)));
			received(accepted.Count);
			if (limited)
			{
				limitReached();
			}
			SocialChanged();
		}

		/// <summary>
		/// Asks the friends for the item; each may be asked again once the time out has passed.
		/// </summary>
		public void SendRequests(IEnumerable<string> fbuids, long timeOut, long itemId, string title, string message)
		{
			var to = fbuids.ToList();
			SoomlaProfile.SendRequest(Provider.FACEBOOK, to, title, message);
			to.ForEach(fbuid => _requestableAt[fbuid] = TimeUtils.Now + timeOut);
			SocialChanged();
		}
	}
}
