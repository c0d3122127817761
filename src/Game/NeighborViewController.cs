/*
 * Drives the neighbor slider. Present queues ShowView with the presentation manager, which reuses
 * or creates the slider, pushes the neighbor HUD state, listens for Facebook login and logout,
 * loads the friend list and binds the NeighborView to this controller. The collection view gets a
 * single connect cell while Facebook is not connected, and one friend cell per listed profile once
 * it is. Login, logout and a connect tap rebuild the list and reload the view, and dismissal
 * undoes the subscriptions, the HUD state and the queued presentation.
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
	public class NeighborViewController: ICollectionElementDataProvider<IFBUserProfile>, ICollectionElementCallbackSubscriber, ICollectionViewDataProvider, IViewEventSubscriber, IViewShowBeginSubscriber,  IViewHideBeginSubscriber, IViewDismissSubscriber
	{
		/// <summary>
		/// Every cell has this fixed size, and GetContentSize lays the cells out in one row with
		/// it.
		/// </summary>
		public static Size cellSize = new Size(170.0f, 200.0f);

		ReusableView _popup;
		NeighborView _neighborView;
		List<IFBUserProfile> _neighborList;

		public static void Present (NeighborViewController controller, ViewPresentation type) {
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type);
		}

		void ShowView () {
			ViewManagerExtensions.ReuseOrCreate<ReusableView>(ViewManagerRegistry.MainViewManager, "NeighborSlider", delegate(ReusableView reusableView) {
				Singleton<HUDStack>.Instance.Push(HUDStack.State.Neighbor);
				_popup = reusableView;

				// These handlers are removed in OnViewDismiss; each ShowView adds them again.
				ProfileEvents.OnLoginFinished += FBLoggedIn;				
				ProfileEvents.OnLogoutFinished += FBLoggedOut;

				
				InitNeighborList();

				_neighborView = reusableView.GetComponent<NeighborView>();
				_neighborView.Configure(this);

				_popup.SubscribeToViewEvents(this);
				_popup.Show();
			});
		}

		void FBLoggedIn (UserProfile profile, string payload){
			Refresh();
		}

		void FBLoggedOut (Provider provider){
			Refresh();
		}

		/// <summary>
		/// Starts empty, so a disconnected user has no profiles; while connected it is replaced by
		/// the friends model's list of friends playing the game.
		/// </summary>
		void InitNeighborList () {
			_neighborList = new List<IFBUserProfile>();
			if (Singleton<FacebookHelper>.Instance.IsConnected) {
				_neighborList = Singleton<FBGiftingModel>.Instance.AvailableFriendsPlayingGame();
			}
		}

		void Refresh(){
			InitNeighborList();
			_neighborView.Refresh();
		}

		public void CloseSlider () {
			// Clearing _popup makes a second close do nothing.
			if (_popup != null) {
				_popup.Hide();
				_popup = null;
			}
		}
		
		public void ShowAddsFriend () {
			// Without Facebook support a coming-soon dialog is shown instead; otherwise a
			// connected user gets the add-friends view and anyone else the login view.
			if(!Singleton<AppConstants>.Instance.IsFacebookSupported)
			{
				SocialComingSoonViewController.Present(new SocialComingSoonViewController(), ViewPresentation.Immediate);
				return;
			}

			if(Singleton<Belsavel.Social.FacebookHelper>.Instance.IsConnected)
			{
				NeighborAddFriendsViewController.Present(new NeighborAddFriendsViewController(false), ViewPresentation.Immediate);
			}
			else
			{
				FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
			}
		}
			
		public void OnViewShowBegin (GameObject view) {			
			_neighborView.Refresh();
		}

		public void OnViewHideBegin (GameObject view) { }

		/// <summary>
		/// Reverses what ShowView set up, so a later presentation starts without leftover handlers
		/// or HUD state.
		/// </summary>
		public void OnViewDismiss (GameObject view) {
			ProfileEvents.OnLoginFinished -= FBLoggedIn;				
			ProfileEvents.OnLogoutFinished -= FBLoggedOut;
			Singleton<HUDStack>.Instance.Remove(HUDStack.State.Neighbor);
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			view.GetComponent<ReusableView>().UnsubscribeToViewEvents(this);
		}

		/// <summary>
		/// A disconnected user always gets exactly one cell, the connect cell, whatever the list
		/// holds. A connected user gets one cell per profile, or zero if the list was never built.
		/// </summary>
		public int GetElementsCount () {
			if (Singleton<FacebookHelper>.Instance.IsConnected == false) {
				return 1;
			}
			if (_neighborList == null) {
				return 0;
			}
			return _neighborList.Count;
		}

		public string GetElementName (int index) {
			if (!Singleton<FacebookHelper>.Instance.IsConnected && index == 0) {
				return "NeighborFBConnectCell";
			}
			return "NeighborCell";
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
		/// With three friends the content is 3 × 170 = 510 wide and 200 high.
		/// </summary>
		public Size GetContentSize () {
			return new Size(GetElementsCount() * cellSize.width, cellSize.height);
		}

		/// <summary>
		/// The as casts assume the collection view created the cell type that GetElementName named
		/// for this index.
		/// </summary>
		public void OnSetupElement (ICollectionViewElement element) {
			if (!Singleton<FacebookHelper>.Instance.IsConnected) {
				if (element.Index == 0) {
					NeighborFBConnectView fbconnectView = element as NeighborFBConnectView;
					fbconnectView.Configure(new NeighborFBConnectViewConfig {
						controller = this,
						connectReward = Singleton<AppConstants>.Instance.FacebookInitialLoginBonusFavor,
						showReward = Singleton<Belsavel.Social.FacebookHelper>.Instance.ShouldAwardLoginIncentive()
					});
					
				} else {
					Debug.LogWarning("Attempting to show too many neighbor cells for unconnected user");
				}
			} else {
				NeighborItemView itemView = element as NeighborItemView;
				// The profile is only non-null for an index below the list's count.
				IFBUserProfile profile = GetElementData(element.Index);
				itemView.Configure(new NeighborItemViewConfig {
					controller = this,
					showLevel = true,
					level = profile.Level,
					name = profile.Fullname,
					imagePath = profile.PictureLink
				});
			}
		}

		public void OnCleanupElement (ICollectionViewElement element) {
			// The cell is judged by its own type: a login or logout may have changed the layout
			// since it was set up.
			if (element is NeighborFBConnectView) {
				NeighborFBConnectView fbconnectView = element as NeighborFBConnectView;
				fbconnectView.CleanUp();
			} else {
				NeighborItemView itemView = element as NeighborItemView;
				itemView.CleanUp();
			}
		}

		public IFBUserProfile GetElementData (int index) {
			// A missing list, or an index at or past the end, yields null rather than an
			// exception.
			if (_neighborList == null || index >= _neighborList.Count) {
				return null;
			}
			return _neighborList[index];
		}

		public void CellTapped (int index) {
		}

		/// <summary>
		/// When not connected this only starts a login and handles failure. After a successful
		/// login, the OnLoginFinished subscription made in ShowView does the refresh.
		/// </summary>
		public void FBConnectTapped(){
			if (!Singleton<FacebookHelper>.Instance.IsConnected){
				Singleton<FacebookHelper>.Instance.Login(null, FBLoginFailed);
				return;
			}
			Refresh();
		}

		void FBLoginFailed (string message) {
			FBLoginFailureViewController.Present(new FBLoginFailureViewController(), ViewPresentation.Immediate);
		}
	}
}
