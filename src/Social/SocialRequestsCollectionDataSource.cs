/*
 * Lists the friends' gift requests, one SocialCurrencyRequestCell row each, keyed by gift id; its
 * button sends the selected requesters a gift.
 */
using System.Collections.Generic;
using System.Linq;
using Belsavel.Game;
using Belsavel.UI;

namespace Belsavel.Social
{
	/// <summary>
	/// The friends' requests for social points; the selected ones are sent a gift of them.
	/// </summary>
	public class SocialRequestsCollectionDataSource : SocialListDataSource<GiftMessage>
	{
		/// <summary>
		/// The model returns a copy of the requests, or an empty list when there is no gift data,
		/// so sending gifts does not change this list.
		/// </summary>
		public SocialRequestsCollectionDataSource() : base(FBGiftingModel.Instance.RequestEntries(), "SocialCurrencyRequestCell")
		{
		}

		public override string ExecuteButtonText
		{
			get { return AppSharedStrings.SocialButtonRequests; }
		}

		protected override string SocialId(GiftMessage request)
		{
			return request.giftId;
		}

		public override void OnSetupElement(ICollectionViewElement element)
		{
			var request = _entries[element.Index];
			((SocialCurrencyRequestItemView)element).Configure(new SocialCurrencyRequestItemViewConfig {
				selectionDelegate = SelectionDelegate,
				requestId = request.giftId,
				imagePath = FacebookDisplayInfoHelper.GetProfileImageLink(request.senderFbuid),
				friendName = FacebookDisplayInfoHelper.GetFriendNameOrDefault(request.senderFBName),
				giftImagePath = SocialGiftsCollectionDataSource.socialImage,
				defaultSelected = SelectionDelegate.IsSocialIdSelected(request.giftId),
				senderLevel = request.senderLevel
			});
		}

		public override bool OnExecuteTapped(HashSet<string> selectedItems)
		{
			// A friend with several selected requests gets one gift, as the model sends to
			// distinct senders; all the selected requests are then removed.
			FBGiftingModel.Instance.SendGifts(_entries.Where(request => selectedItems.Contains(request.giftId)).ToList(), "Send gift", "Send");
			return true;
		}
	}
}
