/*
 * Lists the friends who play, one SocialFriendCell row each, keyed by Facebook id; its button asks
 * the selected friends for social points.
 */
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.Game;
using Belsavel.UI;

namespace Belsavel.Social
{
	/// <summary>
	/// The friends who play; the selected ones are asked for social points.
	/// </summary>
	public class SocialFriendsCollectionDataSource : SocialListDataSource<IFBUserProfile>
	{
		/// <summary>
		/// The model builds a new list on each call, so later changes to the model do not reach
		/// this one.
		/// </summary>
		public SocialFriendsCollectionDataSource() : base(FBGiftingModel.Instance.AvailableFriendsPlayingGame(), "SocialFriendCell")
		{
		}

		public override string ExecuteButtonText
		{
			get { return AppSharedStrings.SocialButtonFriends; }
		}

		protected override string SocialId(IFBUserProfile friend)
		{
			return friend.Fbuid;
		}

		public override void OnSetupElement(ICollectionViewElement element)
		{
			var friend = _entries[element.Index];
			((SocialFriendItemView)element).Configure(new SocialFriendItemViewConfig {
				selectionDelegate = SelectionDelegate,
				friendId = friend.Fbuid,
				imagePath = friend.PictureLink,
				friendName = friend.Fullname,
				defaultSelected = SelectionDelegate.IsSocialIdSelected(friend.Fbuid)
			});
		}

		public override bool OnExecuteTapped(HashSet<string> selectedItems)
		{
			// Each asked friend can be asked again only after the request time limit; the title
			// and message are fixed.
			FBGiftingModel.Instance.SendRequests(selectedItems, AppConstants.Instance.FbTimeLimitPerRequest, AppConstants.Instance.SocialPointsItemId, "Send request", "Send");
			return false;
		}
	}
}
