/*
 * Fills one selectable gift-request cell. Configure shows the sender's name, level, gift image and
 * a localized reward line. It either downloads the friend's picture or, when no image path is
 * given, shows a default picture. Toggling the selection reports the request id to the selection
 * delegate as added or removed. The request config class holds the same fields except the gift
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;
using Belsavel.UI;

namespace Belsavel.Social
{
	public class SocialCurrencyGiftItemViewConfig {
		public ISocialSelectionDelegate	selectionDelegate;
		public string 	requestId;
		public string 	imagePath;
		public string 	friendName;
		public int 		giftAmount;
		public string 	giftImagePath;
		public bool 	defaultSelected;
		public int		senderLevel;
	}

	public class SocialCurrencyGiftItemView : MonoBehaviour, IConfigurable<SocialCurrencyGiftItemViewConfig>, ICollectionViewElement {
		[SerializeField]
		Toggle _selection;
		[SerializeField]
		Image _friendImage;
		[SerializeField]
		Image _giftImage;
		[SerializeField]
		FontController _friendName;
		[SerializeField]
		FontController _giftText;
		[SerializeField]
		Image _defaultFriendImage;
		[SerializeField]
		FontController _senderLevel;

		ISocialSelectionDelegate _selectionDelegate;
		string _requestId;

		public int Index { get; set; }

		public void Configure (SocialCurrencyGiftItemViewConfig config) {
			_selectionDelegate = config.selectionDelegate;
			_requestId = config.requestId;
			_selection.SetIsOn(config.defaultSelected);
			_giftImage.AsyncLoadSprite(config.giftImagePath);
			_friendName.text = config.friendName;
			// The gift amount is passed as the argument to the localized reward string.
			_giftText.text = Singleton<AppStrings>.Instance.StringForKey("FB:LOGIN:REWARD", config.giftAmount);
			if (!string.IsNullOrEmpty(config.imagePath)) {
				StartCoroutine(Singleton<FacebookHelper>.Instance.DownloadProfileImage(config.imagePath, _friendImage, "guide_sam_thumb.png"));
				_friendImage.gameObject.SetActive(true);
				_defaultFriendImage.gameObject.SetActive(false);
			} else {
				_friendImage.gameObject.SetActive(false);
				_defaultFriendImage.gameObject.SetActive(true);
			}
			_senderLevel.text = config.senderLevel.ToString();
		}

		public void OnToggled (bool toggleOn) {
			// Ignores changes the user did not touch, such as the SetIsOn in Configure, so only
			// real taps change the delegate's selection.
			if (!_selection.WasTouched()) {
				return;
			}
			if (toggleOn) {
				_selectionDelegate.AddSelectedSocialId(_requestId);
			} else {
				_selectionDelegate.RemoveSelectedSocialId(_requestId);
			}
		}
	}

	public class SocialCurrencyRequestItemViewConfig {
		public ISocialSelectionDelegate selectionDelegate;
		public string requestId;
		public string imagePath;
		public string friendName;
		public string giftImagePath;
		public bool defaultSelected;
		public int senderLevel;
	}
}
