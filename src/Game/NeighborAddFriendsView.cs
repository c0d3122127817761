/*
 * Views for a friend-selection dialog: friend rows with selection toggles, and a panel with
 * select-all, search, close and action controls. The rows and the panel pass user input to
 * NeighborAddFriendsViewController, which is also the list's data provider and element callback
 * subscriber. Configure resets a setup flag, so the list reloads only once the view has begun
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.UI;
using Belsavel.Core;
using Belsavel.Social;
using Belsavel.Game;

namespace Belsavel.Game
{
    /// <summary>
    /// Data for one friend row, including the controller that receives that row's selection
    /// changes.
    /// </summary>
    public class NeighborAddFacebookFriendItemViewConfig
    {
        public NeighborAddFriendsViewController controller;
        public string friendId;
        public string imagePath;
        public string friendName;
        public bool defaultSelected;
        public int friendLevel;
        public bool showFriendLevel;
    }

    public class NeighborAddFacebookFriendItemView : MonoBehaviour, IConfigurable<NeighborAddFacebookFriendItemViewConfig>, ICollectionViewElement
    {
        [SerializeField]
        private Toggle _selection;
        [SerializeField]
        private Image _friendImage;
        [SerializeField]
        private FontController _friendName;
        [SerializeField]
        private FontController _friendLevel;
        [SerializeField]
        private GameObject _friendLevelContainer;

        private NeighborAddFriendsViewController _controller;
        private string _friendId;

        public void Configure(NeighborAddFacebookFriendItemViewConfig config)
        {
            _controller = config.controller;
            _friendId = config.friendId;
            // The default selection is set directly; OnToggled forwards only changes where
            // WasTouched is true.
            _selection.SetIsOn(config.defaultSelected);
            _friendName.text = config.friendName;
            // The level text is always set, even when its container is hidden.
            _friendLevelContainer.SetActive(config.showFriendLevel);
            _friendLevel.text = config.friendLevel.ToString();
            // The placeholder image name is used when the download of the profile picture does not
            // give an image. A reused row's earlier download is stopped first.
            StopAllCoroutines();
            StartCoroutine(Singleton<FacebookHelper>.Instance.DownloadProfileImage(config.imagePath, _friendImage, "guide_sam_thumb.png"));
        }

        /// <summary>
        /// Not read in this class.
        /// </summary>
        public int Index
        {
            get; set;
        }

        /// <summary>
        /// Nothing to release here; Configure stops any earlier image download itself.
        /// </summary>
        public void CleanUp()
        {
        }

        public void OnToggled(bool toggleOn)
        {
            // Only touched changes reach the controller, so changes made through SetIsOn are
            // ignored here.
            if (!_selection.WasTouched())
            {
                return;
            }
            if (toggleOn)
            {
                // When the controller refuses the friend, the toggle is turned back off so the row
                // matches the selection.
                if (!_controller.AddSelectedFriend(_friendId))
                {
                    _selection.SetIsOn(false);
                }
            }
            else
            {
                _controller.RemoveSelectedFriend(_friendId);
            }
        }
    }

    public class NeighborAddFriendsView : MonoBehaviour, IConfigurable<NeighborAddFriendsViewController>, IViewEventSubscriber, IViewShowBeginSubscriber
    {
        [SerializeField]
        private Toggle _selectAllToggle;
        [SerializeField]
        private InputField _searchField;
        [SerializeField]
        private FontController _headerText;
        [SerializeField]
        private FontController _buttonText;
        [SerializeField]
        private GameObject _collectionContainer;
        [SerializeField]
        private GameObject _friendsCollectionView;
        [SerializeField]
        private GameObject _connectionFailedView;

        private CollectionView _collectionView;
        private NeighborAddFriendsViewController _controller;

        private bool _setupComplete;

        private void Awake()
        {
            // Cached once here; Configure and Refresh both use it.
            _collectionView = _collectionContainer.gameObject.GetComponent<CollectionView>();
            // Registers for show events so that OnViewShowBegin is called; OnDestroy undoes this.
            this.GetOrAddComponent<ViewShowHideHelper>().Subscribe(this);
        }

        private void OnDestroy()
        {
            GetComponent<ViewShowHideHelper>().Unsubscribe(this);
        }

        public void Configure(NeighborAddFriendsViewController controller)
        {
            _controller = controller;
            // Reset so that Refresh does nothing until OnViewShowBegin runs after this
            // configuration.
            _setupComplete = false;
            // The controller both supplies the rows and receives their callbacks.
            _collectionView.ElementCallbackSubscriber = _controller;
            _collectionView.DataProvider = _controller;
            _connectionFailedView.SetActive(false);
            _friendsCollectionView.SetActive(true);
            // With game friends, the header and button use request wording; otherwise both read as
            // an invitation.
            if (_controller.ShouldShowGameFriends())
            {
                _headerText.text = AppSharedStrings.FBSelectFriends;
                _buttonText.text = AppSharedStrings.FBRequestFromFriends;
            }
            else
            {
                _headerText.text = AppSharedStrings.FBInviteFriends;
                _buttonText.text = AppSharedStrings.FBInviteFriends;
            }
        }

        public void OnViewShowBegin(GameObject view)
        {
            // Set before Refresh, which skips the reload while this is false.
            _setupComplete = true;
            Refresh();
        }

        public void Refresh()
        {
            if (_setupComplete)
            {
                _collectionView.ReloadData();
            }
        }

        public void ShowFailedView()
        {
            // The friends list stays active here; Configure hides this panel again.
            _connectionFailedView.SetActive(true);
        }

        public void SetAllSelected(bool allSelected)
        {
            // Sets the select-all toggle; OnToggle ignores the change unless WasTouched is true.
            _selectAllToggle.SetIsOn(allSelected);
        }

        public void OnClosePressed()
        {
            _controller.CloseDialog();
        }

        public void OnToggle(bool toggleOn)
        {
            if (!_selectAllToggle.WasTouched())
            {
                return;
            }
            _controller.SelectAll(toggleOn);
        }

        public void OnSearchTextUpdated(string newSearchText)
        {
            _controller.FilterWithInput(newSearchText);
        }

        public void OnActionButtonTapped()
        {
            _controller.ActionButtonTapped();
        }
    }
}
