/*
 * Shows one social currency request row with a selection toggle, the sender's name, a profile
 * picture or default picture, and the sender's level. Configure copies the request id and
 * selection delegate from the config. Touches on the toggle then add or remove that id in the
 * delegate's selection.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Belsavel.Social {
    public class SocialCurrencyRequestItemView : MonoBehaviour, IConfigurable<SocialCurrencyRequestItemViewConfig>, ICollectionViewElement {
        [SerializeField]
        private Toggle _selection;
        [SerializeField]
        private Image _friendImage;
        [SerializeField]
        private FontController _friendName;
        [SerializeField]
        private Image _defaultFriendImage;
        [SerializeField]
        private FontController _senderLevel;
        private ISocialSelectionDelegate _selectionDelegate;
        private string _requestId;

        public int Index { get; set; }

        public void Configure(SocialCurrencyRequestItemViewConfig config) {
            _selectionDelegate = config.selectionDelegate;
            _requestId = config.requestId;
            _selection.SetIsOn(config.defaultSelected);
            _friendName.text = config.friendName;


            // With a path, starts a coroutine that downloads the profile picture into _friendImage
            // (passing a file name as the third argument) and shows that image. A null or empty
            // path shows the default image instead.
            if (!string.IsNullOrEmpty(config.imagePath)) {
                StartCoroutine(FacebookHelper.Instance.DownloadProfileImage(config.imagePath, _friendImage, "guide_sam_thumb.png"));
                _friendImage.gameObject.SetActive(true);
                _defaultFriendImage.gameObject.SetActive(false);
            } else {
                _friendImage.gameObject.SetActive(false);
                _defaultFriendImage.gameObject.SetActive(true);
            }
            _senderLevel.text = config.senderLevel.ToString();
        }

        public void SetToggle(bool toggleOn) {
            _selection.SetIsOn(toggleOn);
        }

        /// <summary>
        /// Only forwards the change when WasTouched is true for the toggle. Selecting adds the
        /// request id to the delegate, and deselecting removes it; the boolean results are ignored
        /// here.
        /// </summary>
        public void OnToggled(bool toggleOn) {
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
}
