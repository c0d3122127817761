/*
 * Supplies the collection rows for received gifts and runs the accept-and-resend action on the
 * selected ones. The constructor fetches the gift list once from FBGiftingModel. Each row gets a
 * SocialCurrencyGiftItemView configured from the gift at its index, and its selection state is
 * read from SelectionDelegate. Execution caps accepted gifts against the social point limit before
 * handing the ids to FBGiftingModel.
 */
using System.Collections.Generic;
using Belsavel.Game;
using Belsavel.Items;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Core.GameContext;


namespace Belsavel.Social {

    public class SocialGiftsCollectionDataSource : ISocialCollectionDataSource {
        public static string socialImage = "image_social_currency.png";

        private List<GiftMessage> _gifts;

        public SocialGiftsCollectionDataSource() {
            // A null result becomes an empty list, so the count and indexing methods never see
            // null.
            _gifts = FBGiftingModel.Instance.AcceptAndResendGiftEntries();
            if (_gifts == null) {
                _gifts = new List<GiftMessage>();
            }
        }

        public int GetElementsCount() {
            return _gifts.Count;
        }

        public string GetElementName(int index) {
            return "SocialCurrencyGiftCell";
        }

        public string GetStandinName(int index) {
            return "-------";
        }

        public Size GetElementSize(int index) {
            // Every row uses the same cell and a fixed 440 by 100 size, independent of index.
            return new Size(440f, 100f);
        }

        public Size GetElementMinSize(int index) {
            return new Size(440f, 100f);
        }

        public int GetElementFlexibleWidth(int index) {
            return 440;
        }

        public int GetElementFlexibleHeight(int index) {
            return 100;
        }

        public void OnSetupElement(ICollectionViewElement element) {
            // Expects the element to be a SocialCurrencyGiftItemView, and reads the gift at
            // element.Index, which must be within _gifts.
            var giftItemView = element as SocialCurrencyGiftItemView;
            ConfigureGiftRow(giftItemView, _gifts[element.Index]);
        }

        public void OnCleanupElement(ICollectionViewElement element) {
        }

        private void ConfigureGiftRow(SocialCurrencyGiftItemView view, GiftMessage gift) {
            var giftImagePath = string.Empty;
            var itemList = AppItemList.Instance;
            // Gifts whose itemId is missing from AppItemList get an empty giftImagePath instead of
            // a thumbnail.
            if (itemList.ContainsKey(gift.itemId)) {
                var item = AppItemList.Instance.LoadById(gift.itemId);
                giftImagePath = item.CellBoardItem.thumbnail;
            }

            var imagePath = FacebookDisplayInfoHelper.GetProfileImageLink(gift.senderFbuid);
            var friendName = FacebookDisplayInfoHelper.GetFriendNameOrDefault(gift.senderFBName);
            view.Configure(new SocialCurrencyGiftItemViewConfig {
                selectionDelegate = SelectionDelegate,
                requestId = gift.giftId,
                imagePath = imagePath,
                giftImagePath = giftImagePath,
                friendName = friendName,
                giftAmount = gift.itemQuantity,
                defaultSelected = SelectionDelegate.IsSocialIdSelected(gift.giftId),
                senderLevel = gift.senderLevel,
            });
        }

        public ISocialSelectionDelegate SelectionDelegate { get; set; }

        public string ExecuteButtonText {
            get {
                return AppSharedStrings.SocialButtonGifts;
            }
        }

        /// <summary>
        /// Adds every gift id to the caller's set; ids already present stay as they are.
        /// </summary>
        public void SelectAll(HashSet<string> selectedItems) {
            for (int i = 0; i < _gifts.Count; i++) {
                selectedItems.Add(_gifts[i].giftId);
            }
        }

        public bool OnExecuteTapped(HashSet<string> selectedItems) {
            var scrutinySuccess = true;
            // Already at or above the cap: shows the limit message and accepts nothing.
            if (AppUserInfo.Instance.SocialPoint >= AppConstants.Instance.SocialPointsCap) {
                var maxSocialPoints = new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FBMaxQuickServe);
                MessageViewController.Present(maxSocialPoints, ViewPresentation.Immediate);
                return false;
            } else {
                // Each selected gift is counted as one social point. Example: with 8 points, a cap
                // of 10 and 5 selected, the sum is 13, so 3 ids are removed and 2 remain. Removed
                // ids are the first ones in the set's enumeration order, and the limit message is
                // shown but the remaining gifts are still accepted.
                if ((AppUserInfo.Instance.SocialPoint + selectedItems.Count) > AppConstants.Instance.SocialPointsCap) {
                    int socialPointsToRemove = (AppUserInfo.Instance.SocialPoint + selectedItems.Count) - AppConstants.Instance.SocialPointsCap;
                    var ids = new string[selectedItems.Count];
                    selectedItems.CopyTo(ids);
                    for (int i = 0; i < socialPointsToRemove; i++) {
                        var id = ids[i];
                        selectedItems.Remove(id);
                    }
                    var maxSocialPoints = new MessageViewController(AppSharedStrings.FailMessageTitle, AppSharedStrings.FBMaxQuickServe);
                    MessageViewController.Present(maxSocialPoints, ViewPresentation.Immediate);
                    scrutinySuccess = false;
                }
                // The callback adds the received quantity to SocialPoint only for the social
                // points item id. ReceivedSlider and AcceptGiftLimitReachedError are passed as the
                // later callbacks.
                FBGiftingModel.Instance.AcceptAndResendGifts(selectedItems, (itemId, quantity) => {
                    var socialPointsItemId = AppConstants.Instance.SocialPointsItemId;
                    if (itemId == socialPointsItemId) {
                        AppUserInfo.Instance.SocialPoint += quantity;
                    }
                }, "Accept gift", "Accept", null, ReceivedSlider, AcceptGiftLimitReachedError);
                // Returns false whenever any selection was trimmed, true otherwise.
                return scrutinySuccess;
            }
        }

        private void ReceivedSlider(int count) {
            // Shows a slider with the received count formatted into the shared string and the
            // socialImage picture.
            var message = string.Format(AppSharedStrings.SocialReceivedGifts, count);
            var slider = new MessageSliderViewController(message, socialImage);
            MessageSliderViewController.Present(slider, ViewPresentation.Immediate);
        }

        private void AcceptGiftLimitReachedError() {
            var alert = new MessageViewController(AppSharedStrings.FailMessageTitle, AppStrings.Instance.StringForKey("FB:GIFTING:ACCEPT_GIFT_LIMIT_REACHED"));
            MessageViewController.Present(alert, ViewPresentation.Immediate);
        }
    }
}
