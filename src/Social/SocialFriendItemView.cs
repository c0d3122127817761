/*
 * Shows one friend row with a selection toggle, name and downloaded profile picture, and reports
 * touched toggle changes to an ISocialSelectionDelegate. SocialFriendItemViewConfig carries the
 * friend id, display data, initial selection and delegate into Configure.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Belsavel.Social {
    public class SocialFriendItemViewConfig {
        public ISocialSelectionDelegate selectionDelegate;
        public string friendId;
        public string imagePath;
        public string friendName;
        public bool defaultSelected;
    }

    public class SocialFriendItemView : MonoBehaviour, IConfigurable<SocialFriendItemViewConfig>, ICollectionViewElement {
        [SerializeField]
        private Toggle _selection;
        [SerializeField]
        private Image _friendImage;
        [SerializeField]
        private FontController _friendName;
        private ISocialSelectionDelegate _selectionDelegate;
        private string _friendId;

        public int Index { get; set; }

        public void Configure(SocialFriendItemViewConfig config) {
            _selectionDelegate = config.selectionDelegate;
            _friendId = config.friendId;
            _selection.SetIsOn(config.defaultSelected);
            _friendName.text = config.friendName;
            // Unlike the currency request row, the download is started for any imagePath, with no
            // empty check and no default image.
            StartCoroutine(FacebookHelper.Instance.DownloadProfileImage(config.imagePath, _friendImage, "guide_sam_thumb.png"));
        }

        public void CleanUp() {
        }

        public void OnToggled(bool toggleOn) {
            if (!_selection.WasTouched()) {
                return;
            }
            if (toggleOn) {
                // If the delegate returns false from the add, the toggle is switched back off, so
                // the row does not show a selection that the delegate did not record.
                var added = _selectionDelegate.AddSelectedSocialId(_friendId);
                if (!added) {
                    _selection.SetIsOn(false);
                }
            } else {
                _selectionDelegate.RemoveSelectedSocialId(_friendId);
            }
        }
    }
}
