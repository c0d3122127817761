/*
 * Builds the dialog for sending requests to Facebook friends. It offers a capped, pre-selected
 * batch that moves through the friend list across sessions. ShowView creates the dialog and calls
 * InitFriendList, which shows a processing dialog and asks FBGiftingModel for sendable friends;
 * ContactsSuccess or ContactsFailed then fills the view or shows its failure state. The controller
 * is also the collection view's data provider over _filteredFriendList, tracks the selected friend
 * ids and keeps the select-all toggle in step. A page number saved in PlayerPrefs sets where the
 * batch starts, and it advances each time requests are sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Profile;
using Belsavel.Core;
using Belsavel.UI;
using Belsavel.Social;

namespace Belsavel.Game
{
	public class NeighborAddFriendsViewController : ICollectionElementDataProvider<IFBUserProfile>, ICollectionElementCallbackSubscriber, ICollectionViewDataProvider, IViewEventSubscriber, IViewShowBeginSubscriber, IViewHideBeginSubscriber, IViewDismissSubscriber
	{
		public static Size cellSize = new Size(420.0f, 100.0f);

		/// <summary>
		/// These keys hold the saved page number and the timestamp when its window began; see
		/// LoadSavedFriendPageNumber.
		/// </summary>
		const string kFriendListPagePlayerPrefKey 		= "FRIEND_LIST_PAGE_NUMBER";
		const string kFriendListPageExperiationKey 		= "FRIEND_LIST_PAGE_NUMBER_EXPIRATION";

		private NeighborAddFriendsView _neighborAddFriendsView;
		/// <summary>
		/// Holds all candidates: friends already playing (when _showGameFriends is set) first, then
		/// the invitable contacts appended in SetupFriendList.
		/// </summary>
		private List<IFBUserProfile> _friendList;
		/// <summary>
		/// Holds the friends shown in the collection; _filteredFriendIdList holds their ids for the
		/// superset test in RefreshSelectAll.
		/// </summary>
		private List<IFBUserProfile> _filteredFriendList;
		private HashSet<string> _filteredFriendIdList;
		/// <summary>
		/// Holds the ids that requests go to. SetupFriendList and AddSelectedFriend stop adding at
		/// FacebookMaximumRequests.
		/// </summary>
		private HashSet<string> _selectedFriendIds;
		private bool _showGameFriends;
		private int _friendListPage;
		/// <summary>
		/// Gates the contacts callbacks so that replies arriving after the dialog is dismissed are
		/// ignored.
		/// </summary>
		private bool _handleFacebookCallback = true;

		public static void Present (NeighborAddFriendsViewController controller, ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}
		
		public NeighborAddFriendsViewController (bool showGameFriends = false)
		{
			_showGameFriends = showGameFriends;
			LoadSavedFriendPageNumber();
		}

		void ShowView () {
			Snapshotter.MainCanvasSnapshotter.PauseAndDisplay();

			ViewManagerExtensions.Create<Dialog>(ViewManagerRegistry.MainViewManager, "NeighborAddDialog", delegate(Dialog dialog) {
				Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
				// Subscribed here and removed in OnViewDismiss; each social change reloads the
				// friend list from scratch.
				FBGiftingModel.SocialChanged += OnSocialChanged;

				_neighborAddFriendsView = dialog.GetComponent<NeighborAddFriendsView>();
				_neighborAddFriendsView.Configure(this);

				InitFriendList();

				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.GetOrAddComponent<SnapshotRemovalBehavior>();

				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		/// <summary>
		/// Replaces _friendList with a new list, so a reload through RefreshData does not duplicate
		/// entries. The processing dialog stays up until a contacts callback or OnViewDismiss
		/// closes it.
		/// </summary>
		void InitFriendList () {
			_friendList = new List<IFBUserProfile>();
			ProcessingViewController.Present(new ProcessingViewController("ProcessingViewDialog"), ViewPresentation.Immediate);
			if(_showGameFriends)
			{
				List<IFBUserProfile> friends = Singleton<FBGiftingModel>.Instance.AvailableFriendsPlayingGame();
				_friendList.AddRange(friends);
				Singleton<FBGiftingModel>.Instance.RequestSendableInvitableFriends(ContactsSuccess, ContactsFailed);
			}
			else
			{
				Singleton<FBGiftingModel>.Instance.RequestSendableInvitableFriends(ContactsSuccess, ContactsFailed);
			}
		}

		public void ContactsSuccess (List<IFBUserProfile> contactsData) {
			// This flag is false once OnViewDismiss has run.
			if (_handleFacebookCallback == false)
			{
				return;
			}
			ProcessingViewController.Dismiss();
			SetupFriendList(contactsData);
			RefreshView();
		}

		public void ContactsFailed (string message) {
			if (_handleFacebookCallback == false)
			{
				return;
			}
			ProcessingViewController.Dismiss();
			_neighborAddFriendsView.ShowFailedView();
		}

		void RefreshData () {
			InitFriendList();
		}

		void RefreshView () {
			RefreshSelectAll();
			_neighborAddFriendsView.Refresh();
		}

		/// <summary>
		/// Adds the friend to the shown list and to the selection together. Once the selection
		/// holds FacebookMaximumRequests ids, it returns false without adding, which ends
		/// SetupFriendList's loops.
		/// </summary>
		bool AddToSelectedFriendIds (IFBUserProfile friend) {
			if (_selectedFriendIds.Count >= Singleton<AppConstants>.Instance.FacebookMaximumRequests) {
				return false;
			}
			_selectedFriendIds.Add(friend.Fbuid);
			_filteredFriendIdList.Add(friend.Fbuid);
			_filteredFriendList.Add(friend);
			return true;
		}

		/// <summary>
		/// Selects one window of up to FacebookMaximumRequests friends, starting at an offset set
		/// by the saved page and wrapping past the end. Only that window is shown, not the whole
		/// list. With no friends, all three collections stay empty.
		/// </summary>
		void SetupFriendList (List<IFBUserProfile> contactsData) {
			_friendList.AddRange(contactsData);

			_filteredFriendList = new List<IFBUserProfile>();
			_filteredFriendIdList = new HashSet<string>();
			_selectedFriendIds = new HashSet<string>();
			
			if (_friendList.Count == 0) {
				return;
			}
			
			// Multiplication and modulo apply left to right. With a maximum of 50 and page 3 over
			// 120 friends, startIndex is 150 % 120 = 30 and the first loop takes indices 30 to 79.
			// With 40 friends and page 1, it is 50 % 40 = 10, so the first loop takes 10 to 39 and
			// the second loop takes 0 to 9.
			int startIndex = Singleton<AppConstants>.Instance.FacebookMaximumRequests * _friendListPage % _friendList.Count;
			// add the subset of friends currently selected
			for (int i = startIndex; i < _friendList.Count; i++) {
				IFBUserProfile friend = _friendList[i];
				if (!AddToSelectedFriendIds(friend)) {
					break;
				}
			}
			
			// Wraps to the front of the list until the cap is hit or startIndex is reached, so no
			// friend is added twice.
			for (int i = 0; i < startIndex; i++) {
				IFBUserProfile friend = _friendList[i];
				if (!AddToSelectedFriendIds(friend)) {
					break;
				}
			}
		}
		
		public void CloseDialog () {
			_neighborAddFriendsView.GetComponent<Dialog>().Hide();
		}

		public void OnViewShowBegin (GameObject view) {
			_handleFacebookCallback = true;
		}

		public void OnViewHideBegin (GameObject view) {
		}

		/// <summary>
		/// Clears the callback gate first so a pending contacts reply cannot touch the dismissed
		/// view. Then it undoes ShowView's subscriptions and HUD state and closes any processing
		/// dialog that is still up.
		/// </summary>
		public void OnViewDismiss (GameObject view) {
			_handleFacebookCallback = false;
			FBGiftingModel.SocialChanged -= OnSocialChanged;	
			Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			ProcessingViewController.Dismiss();
			view.GetComponent<Dialog>().UnsubscribeToViewEvents(this);
		}

		/// <summary>
		/// Returns zero until the first SetupFriendList call creates the filtered list.
		/// </summary>
		public int GetElementsCount () {
			if (_filteredFriendList == null) {
				return 0;
			}
			return _filteredFriendList.Count;
		}

		public string GetElementName (int index) {
			return "NeighborAddFacebookFriendCell";
		}

		public string GetStandinName (int index) {
			return "-------";
		}

		public Size GetElementSize (int index) {
			return cellSize;
		}

		public Size GetElementMinSize (int index) {
			return cellSize;
		}

		public int GetElementFlexibleWidth (int index) {
			return 0;
		}

		public int GetElementFlexibleHeight (int index) {
			return 0;
		}

		/// <summary>
		/// A cell starts selected if its id is in the current selection, and the friend's level is
		/// shown only when it is above 1.
		/// </summary>
		public void OnSetupElement (ICollectionViewElement element) {
			NeighborAddFacebookFriendItemView itemView = element as NeighborAddFacebookFriendItemView;
			IFBUserProfile friend = GetElementData(element.Index);

			itemView.Configure(new NeighborAddFacebookFriendItemViewConfig {
				controller = this,
				friendId = friend.Fbuid,
				friendName = friend.Fullname,
				friendLevel = friend.Level,
				showFriendLevel = friend.Level > 1,
				imagePath = friend.PictureLink,
				defaultSelected = _selectedFriendIds.Contains(friend.Fbuid)
			});
		}
		
		public void OnCleanupElement (ICollectionViewElement element) {
			NeighborAddFacebookFriendItemView itemView = element as NeighborAddFacebookFriendItemView;
			itemView.CleanUp();
		}

		/// <summary>
		/// Returns null for an index past the end, or when the list has not been created yet.
		/// </summary>
		public IFBUserProfile GetElementData (int index) {
			if (_filteredFriendList == null || index >= _filteredFriendList.Count) {
				return null;
			}
			return _filteredFriendList[index];
		}

		/// <summary>
		/// Runs when a cell is toggled on. At the cap it shows a message dialog with the limit
		/// filled in and returns false without selecting.
		/// </summary>
		public bool AddSelectedFriend(string friendId) {
			if (_selectedFriendIds.Count >= Singleton<AppConstants>.Instance.FacebookMaximumRequests) {
				string failMessage = string.Format(AppSharedStrings.FailMessageBodyTooManyFBFriends, Singleton<AppConstants>.Instance.FacebookMaximumRequests);
				MessageViewController popup = new MessageViewController(AppSharedStrings.FailMessageTitle, failMessage, "MessageDialog", null, null, null, null, false);
				MessageViewController.Present(popup, ViewPresentation.Immediate);
				return false;
			}
			_selectedFriendIds.Add(friendId);
			RefreshSelectAll();
			return true;
		}

		public void RemoveSelectedFriend(string friendId) {
			_selectedFriendIds.Remove(friendId);
			RefreshSelectAll();
		}

		public void OnSocialChanged () {
			RefreshData();
		}

		/// <summary>
		/// The page is saved immediately, so the next controller built within the expiry window
		/// starts one batch further along.
		/// </summary>
		void IncrementFriendPageNumber () {
			_friendListPage++;
			PlayerPrefs.SetInt(kFriendListPagePlayerPrefKey, _friendListPage);
		}

		/// <summary>
		/// The stored timestamp marks when the current page window began. The saved page is reused
		/// while that start plus FacebookFriendListPageExpirationTime is still after Now. For
		/// example, with a start of 1000 and an expiry of 600, the page is kept until Now reaches
		/// 1600; after that the page resets to 0 and Now becomes the new start. The start is not
		/// moved while the page is reused.
		/// </summary>
		void LoadSavedFriendPageNumber () {
			_friendListPage = 0;
			int expiration = PlayerPrefs.GetInt(kFriendListPageExperiationKey, 0);
			if(expiration + Singleton<AppConstants>.Instance.FacebookFriendListPageExpirationTime > TimeUtils.Now)
			{
				_friendListPage = PlayerPrefs.GetInt(kFriendListPagePlayerPrefKey, 0);
			}
			else
			{
				int newExpiration = Convert.ToInt32(TimeUtils.Now);
				PlayerPrefs.SetInt(kFriendListPagePlayerPrefKey, 0);
				PlayerPrefs.SetInt(kFriendListPageExperiationKey, newExpiration);
			}
		}

		public bool ShouldShowGameFriends () {
			return _showGameFriends;
		}

		/// <summary>
		/// Rebuilds the shown list from every friend whose name contains the input, ignoring case,
		/// and selects them all, stopping after FacebookMaximumRequests matches. An empty input
		/// matches every name, so the first batch from the front of the list is shown. This
		/// replaces the page-based window from SetupFriendList.
		/// </summary>
		public void FilterWithInput (string inputString) {
			string lowerCaseInput = inputString.ToLower();
			_filteredFriendList.Clear();
			_filteredFriendIdList.Clear();
			_selectedFriendIds.Clear();

			foreach (IFBUserProfile profile in _friendList) {
				string lowerCaseFullName = profile.Fullname.ToLower();

				if(_filteredFriendIdList.Count < Singleton<AppConstants>.Instance.FacebookMaximumRequests)
				{
					if(lowerCaseFullName.Contains(lowerCaseInput))
					{
						_filteredFriendList.Add(profile);
						_filteredFriendIdList.Add(profile.Fbuid);
						_selectedFriendIds.Add(profile.Fbuid);

					}
				}
				else
				{
					break;
				}
			}
			RefreshView();
		}

		/// <summary>
		/// Turning on adds every shown friend. Turning off empties the whole selection, including
		/// ids not in the shown list.
		/// </summary>
		public void SelectAll (bool selectAll) {
			if (selectAll) {
				foreach(IFBUserProfile profile in _filteredFriendList)
				{
					_selectedFriendIds.Add(profile.Fbuid);
				}
			} else {
				_selectedFriendIds = new HashSet<string>();
			}
			RefreshView();
		}

		/// <summary>
		/// The toggle reads as on when the selection is non-empty and is either full or covers
		/// every shown friend. For example, with a cap of 50, selecting all 30 shown friends turns
		/// it on, but selecting 29 of them leaves it off.
		/// </summary>
		void RefreshSelectAll () {
			bool selected = _selectedFriendIds.Count > 0 && (_selectedFriendIds.Count == Singleton<AppConstants>.Instance.FacebookMaximumRequests || _selectedFriendIds.IsSupersetOf(_filteredFriendIdList)); 
			_neighborAddFriendsView.SetAllSelected(selected);
		}

		/// <summary>
		/// Advances the saved page before sending, so a later load starts at the next batch. The
		/// current selection is not cleared here.
		/// </summary>
		public void ActionButtonTapped () {
			IncrementFriendPageNumber();
			long timeOut = Singleton<AppConstants>.Instance.FbTimeLimitPerRequest;
			long itemID = Singleton<AppConstants>.Instance.SocialPointsItemId;
			Singleton<FBGiftingModel>.Instance.SendRequests( _selectedFriendIds, timeOut, itemID, "Send request", "Send");
			RefreshView();
		}
	}
}
