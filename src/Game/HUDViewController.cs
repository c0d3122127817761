/*
 * Drives the heads-up display. Present calls ShowView, whose callback runs once the HUD root view
 * exists; it resets HUDStack to Idle, builds the featured-button list, configures HUDView with
 * this controller and subscribes to game events. Most event handlers then call HUDView.Configure
 * again, and the view reads the public properties below to redraw itself. The hidden flag and its
 * events are static, so Hide and Unhide reach whichever controller is subscribed, and a view built
 * while hidden is switched off at the end of setup. OnViewDismiss undoes the subscriptions made in
 * AddListeners.
 */
using System;
using System.Collections.Generic;
using Belsavel.Core;
using Belsavel.CellBoard;
using Belsavel.Game;
using Belsavel.Game.Crafting;
using Belsavel.Game.OrderBoard;
using Belsavel.Quests;
using Belsavel.Social;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Rewards;

namespace Belsavel.Game
{
	public class HUDViewController : IViewEventSubscriber, IViewDismissSubscriber
	{
		public const string kCashImageRegistryKey = "HUD_CASH_IMAGE";
		public const string kExperienceImageRegistryKey = "HUD_EXPERIENCE_IMAGE";
		
		/// <summary>
		/// Static, so one Hide or Unhide covers every controller. ShowView reads it to apply a Hide
		/// that came before the view existed.
		/// </summary>
		private static bool _isHidden = false;
		private HUDView _hudView;
		private Belsavel.Actions.GameActionSetCanvasGroupProperties _hideViewManagerAction;
		private int? _socialNotificationCount;
		private FeaturedButtonManager _featuredButtonManager;
		
		/// <summary>
		/// Cached count of new shop items. A value of -1 marks it stale, so 0 remains a real cached
		/// result.
		/// </summary>
		private int _newItemCount = -1;
		
		/// <summary>
		/// Static events fired by Hide and Unhide. Instances join them in AddListeners and leave
		/// them in RemoveListeners, so only controllers with a live view respond.
		/// </summary>
		private static event System.Action HUDViewControllerHidden = delegate{};
		private static event System.Action HUDViewControllerUnhidden = delegate{};
		
		public QuestArrowModel QuestArrowModel
		{
			get
			{
				return QuestUIManager.Instance.QuestArrowModel;
			}
		}

		public QuestArrowModel.QuestStatus QuestStatus
		{
			get
			{
				return QuestArrowModel.CurrentQuestStatus;
			}
		}
		
		/// <summary>
		/// The flag is set before the event fires, so a view still being created can still pick up
		/// the hidden state when ShowView's callback finishes.
		/// </summary>
		public static void Hide()
		{
			_isHidden = true;
			HUDStack.Pause();
			if (HUDViewControllerHidden != null)
			{
				HUDViewControllerHidden();
			}
		}
		
		public static void Unhide()
		{
			_isHidden = false;
			HUDStack.Unpause();
			if (HUDViewControllerUnhidden != null)
			{
				HUDViewControllerUnhidden();
			}
		}
		
		/// <summary>
		/// A null callback becomes an empty delegate, so ShowView can invoke it without a check.
		/// </summary>
		public static void Present(HUDViewController controller, System.Action onViewShownCallback = null)
		{
			controller.ShowView(onViewShownCallback ?? delegate{});
		}
		
		private void ShowView(System.Action onViewShownCallback)
		{
			ViewManagerRegistry.MainViewManager.Create<RootView>("HUDRootView", delegate(RootView rootView) 
			{
				// HUDStack is reset to a single Idle state before AddListeners subscribes to its
				// OnStackChanged and before anything calls InIdleState.
				Singleton<HUDStack>.Instance.Initialize(new HUDStack.State[]{HUDStack.State.Idle});

				// The featured-button manager must exist before Configure, because
				// HasLimitedTimeEvent and the other featured-button members dereference it.
				InitializedFeaturedButton();
				
				_hudView = rootView.GetComponent<HUDView>();
				_hudView.Configure(this);

				AddListeners();
				
				rootView.SubscribeToViewEvents(this);
				rootView.ReplaceRoot();
				
				// The caller's callback runs only after the view is configured, subscribed and
				// made root.
				onViewShownCallback();
				
				// A Hide issued before creation found _hudView null and did nothing, so it is
				// applied here.
				if (_isHidden)
				{
					HandleHUDViewControllerHidden();
				}
			});
		}
		
		/// <summary>
		/// The null checks let teardown run even when a singleton is missing. Removing the
		/// listeners stops the static events from calling into this controller.
		/// </summary>
		public void OnViewDismiss(GameObject view)
		{
			if(Singleton<HUDStack>.Instance != null) Singleton<HUDStack>.Instance.Reset();
			RemoveListeners();
			RootView rootView = view.GetComponent<RootView>();
			rootView.UnsubscribeToViewEvents(this);
		}
		
		/// <summary>
		/// Every subscription here needs a matching removal in RemoveListeners. Without it, static
		/// events would keep calling into this controller after its view is dismissed.
		/// </summary>
		private void AddListeners()
		{
			Singleton<HUDStack>.Instance.OnStackChanged += OnStackChanged;
			HUDViewControllerHidden += HandleHUDViewControllerHidden;
			HUDViewControllerUnhidden += HandleHUDViewControllerUnhidden;
			UserInfo.OnUserInfoChanged += OnUserInfoChanged;
			
			Belsavel.Quests.QuestManager.OnQuestTaskProgress += OnQuestProgress;
			Belsavel.Quests.QuestManager.OnQuestStarted += OnQuestStarted;
			Belsavel.Quests.QuestManager.OnQuestComplete += OnQuestComplete;
			
			Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack += OnAndroidBackButtonPressed;
			AppUserInfo.OnAppUserInfoChanged += OnAppUserInfoChanged;
			Belsavel.Core.FBLoginLinker.OnServerFBLoginSuccess += OnFBLoginUpdate;
			FBLogoutLinker.OnServerFBLogoutSuccess += OnFBLogoutUpdate;
			NotEnoughGemsViewController.OnPurchaseComplete += OnPurchaseComplete;
			ShopViewController.NewItemsInStoreMarkedSeen += HandleNewItemsInStoreMarkedSeen;
			BoardStorageManager.OnStorageChanged += HandleOnStorageChanged;
			ValuePack.OnValuePackInfoChanged += HandleOnValuePackInfoChanged;
		}
		
		private void RemoveListeners()
		{
			if(Singleton<HUDStack>.Instance != null) Singleton<HUDStack>.Instance.OnStackChanged -= OnStackChanged;
			HUDViewControllerHidden -= HandleHUDViewControllerHidden;
			HUDViewControllerUnhidden -= HandleHUDViewControllerUnhidden;
			if (Singleton<AndroidBackButtonManager>.Instance != null) 
				Singleton<AndroidBackButtonManager>.Instance.AndroidBackButtonPressedStack -= OnAndroidBackButtonPressed;
			UserInfo.OnUserInfoChanged -= OnUserInfoChanged;
			Belsavel.Quests.QuestManager.OnQuestTaskProgress -= OnQuestProgress;
			Belsavel.Quests.QuestManager.OnQuestStarted -= OnQuestStarted;
			Belsavel.Quests.QuestManager.OnQuestComplete -= OnQuestComplete;
			AppUserInfo.OnAppUserInfoChanged -= OnAppUserInfoChanged;
			FBLoginLinker.OnServerFBLoginSuccess -= OnFBLoginUpdate;
			FBLogoutLinker.OnServerFBLogoutSuccess -= OnFBLogoutUpdate;
			NotEnoughGemsViewController.OnPurchaseComplete -= OnPurchaseComplete;
			ShopViewController.NewItemsInStoreMarkedSeen -= HandleNewItemsInStoreMarkedSeen;
			BoardStorageManager.OnStorageChanged -= HandleOnStorageChanged;
			ValuePack.OnValuePackInfoChanged -= HandleOnValuePackInfoChanged;
		} 
		
		private void OnQuestProgress(IQuestTask task)
		{
			QuestArrowModel.OnQuestProgress(task);
			_hudView.Configure(this);
		}
		
		/// <summary>
		/// This handler always reconfigures the view. A featured, time-dependent quest first gets a
		/// featured button, so the view sees that button.
		/// </summary>
		private void OnQuestStarted(IQuest quest)
		{
			QuestArrowModel.OnQuestStarted(quest);
			if (IsQuestLTFeatured(quest))
			{
				AddFeaturedButton(quest);
			}
			
			_hudView.Configure(this);
		}
		
		/// <summary>
		/// Only featured, time-dependent quests change the HUD here, so other completions skip
		/// Configure.
		/// </summary>
		private void OnQuestComplete(IQuest quest)
		{
			if (IsQuestLTFeatured(quest))
			{
				RemoveFeaturedButton(quest);
				_hudView.Configure(this);
			}
		}
		
		/// <summary>
		/// True only while HUDStack is Idle and the quest arrow has a status other than None.
		/// </summary>
		public bool ShouldShowQuestArrow()
		{
			return InIdleState() && !(QuestArrowModel.CurrentQuestStatus == QuestArrowModel.QuestStatus.None);
		}
		
		public void OnArrowCompletePlaying()
		{
			QuestArrowModel.Clear();
		}
		
		private bool InIdleState()
		{
			return Singleton<HUDStack>.Instance.CurrentState == HUDStack.State.Idle;
		}
		
		/// <summary>
		/// Hides the given views while HUDStack is not Idle and restores them once it returns. The
		/// action is created once per non-idle stretch, so repeated calls keep the first action and
		/// ignore any later views array. On return to Idle, Undo is called and the field is
		/// cleared, so the next non-idle call builds a new action.
		/// </summary>
		public void UpdateHUDViewManager(GameObject[] views)
		{
			bool isCurrentlyInIdleState = InIdleState();
			if (!isCurrentlyInIdleState)
			{
				if (_hideViewManagerAction == null)
				{
					_hideViewManagerAction = new Belsavel.Actions.GameActionSetCanvasGroupProperties(views);
					_hideViewManagerAction.alpha = 0f;
					_hideViewManagerAction.interactable = false;
					_hideViewManagerAction.Execute();
				}
			}
			else
			{
				if (_hideViewManagerAction != null)
				{
					_hideViewManagerAction.Undo();
					_hideViewManagerAction = null;
				}
			}
		}
		
		/// <summary>
		/// Stack changes only refresh the view's animation state; Configure is not called here.
		/// </summary>
		private void OnStackChanged(ListenerStackActionType action, int index)
		{
			_hudView.RefreshAnimationState();
		}
		
		private void HandleHUDViewControllerHidden()
		{
			if (_hudView != null)
			{
				_hudView.gameObject.SetActive(false);
			}
		}
		
		private void HandleHUDViewControllerUnhidden()
		{
			if (_hudView != null)
			{
				_hudView.gameObject.SetActive(true);
			}
		}
		
		/// <summary>
		/// Level changes can unlock shop items, so the new-item count is marked stale before
		/// Configure reads it, hidden or not. Updates of the view are skipped while the HUD is hidden.
		/// </summary>
		private void OnUserInfoChanged(UserInfo.UserInfoKeyType keyUpdated)
		{
			if ( keyUpdated == UserInfo.UserInfoKeyType.Level)
			{
				SetDirty();
			} 
			if (!this._hudView.gameObject.activeSelf)
			{
				return;
			}
			_hudView.Configure(this);
		}
		
		private void OnAppUserInfoChanged()
		{
			_hudView.Configure(this);
		}
		
		private void OnFBLoginUpdate(string[] appRequestIds)
		{
			_hudView.Configure(this);
		}
		
		private void OnFBLogoutUpdate()
		{
			_hudView.Configure(this);
		}
		
		private void OnPurchaseComplete()
		{
			_hudView.Configure(this);
		}
		
		/// <summary>
		/// Shows a confirmation dialog whose Quit button calls Application.Quit. The back press by
		/// itself does not quit.
		/// </summary>
		private void OnAndroidBackButtonPressed()
		{
			MessageViewController messageViewController = new MessageViewController(
				Singleton<AppStrings>.Instance.StringForKey("ANDROID:BACK_BUTTON:HEADER"),
				Singleton<AppStrings>.Instance.StringForKey("ANDROID:BACK_BUTTON:BODY"),
				"MessageDialog",
				"Quit", null, () =>
				{
					Application.Quit();
				}, null, true);
				
			MessageViewController.Present(messageViewController, ViewPresentation.Immediate);
		}
		
		private void HandleOnStorageChanged()
		{
			_hudView.Configure(this);
		}
		
		private void HandleOnValuePackInfoChanged()
		{
			_hudView.Configure(this);
		}
		
		public void OpenSettingsDialog()
		{
			SettingsViewController.Present(new SettingsViewController(), ViewPresentation.Immediate);
		}
		
		public void OpenNeighborDialog()
		{
			SocialComingSoonViewController.Present(new SocialComingSoonViewController(), ViewPresentation.Immediate);
		}
		
		public void OpenSocialFriendsDialog()
		{
			if (!IsFacebookSupported)
			{
				SocialComingSoonViewController.Present(new SocialComingSoonViewController(), ViewPresentation.Immediate);
			}
			else
			{
				if (IsSocialConnected)
				{
					NeighborAddFriendsViewController.Present(new NeighborAddFriendsViewController(true), ViewPresentation.Immediate);
				}
				else
				{
					FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate); 
				}
			}
		}
		
		public void OpenSocialDialog()
		{
			if (!IsFacebookSupported)
			{
				SocialComingSoonViewController.Present(new SocialComingSoonViewController(), ViewPresentation.Immediate);
			}
			else
			{ 
				if (IsSocialConnected)
				{
					// Opening the social view sets the cached badge count to 0. The notification
					// badge stays off as long as the field holds that value.
					this._socialNotificationCount = 0;
					SocialViewController.Present(new SocialViewController(), ViewPresentation.Immediate);
				} 
				else 
				{
					FBLoginViewController.Present(new FBLoginViewController(), ViewPresentation.Immediate);
	 			}
			}
		}
		
		public void OpenShopDialog()
		{
			ShopViewController.Present(new ShopViewController(), ViewPresentation.Immediate);
		}
		
		/// <summary>
		/// Opens the coin shop only at or above HomeFavorButtonMinLevel. For example, with a
		/// minimum of 5, a player at level 4 gets the locked message formatted with the coin store
		/// name and 5.
		/// </summary>
		public void OpenCoinShopDialog()
		{
			if (UserInfo.Instance.Level >= AppConstants.Instance.HomeFavorButtonMinLevel)
 			{
				CurrencyShopViewController currencyShopViewController = new CurrencyShopViewController(false);
		 		CurrencyShopViewController.Present(currencyShopViewController, ViewPresentation.Immediate);
 			}
 			else
 			{
 				string failedMessage = string.Format(AppSharedStrings.ItemLockedMessageFormat, AppSharedStrings.CoinStore, AppConstants.Instance.HomeFavorButtonMinLevel);
 				var messageViewController = new MessageViewController(AppSharedStrings.FailMessageTitle, failedMessage);
 				MessageViewController.Present(messageViewController, ViewPresentation.Immediate);
 			}
		}
		
		/// <summary>
		/// Uses the same level gate as OpenCoinShopDialog but opens the gem variant (true) of the
		/// currency shop.
		/// </summary>
		public void OpenGemShopDialog()
		{
			if (UserInfo.Instance.Level >= AppConstants.Instance.HomeFavorButtonMinLevel)
 			{
 				CurrencyShopViewController currencyShopViewController = new CurrencyShopViewController(true);
 				CurrencyShopViewController.Present(currencyShopViewController, ViewPresentation.Immediate);
 			}
 			else
	 		{
    			string failedMessage = string.Format(AppSharedStrings.ItemLockedMessageFormat, AppSharedStrings.GemStore, AppConstants.Instance.HomeFavorButtonMinLevel);
 				var messageViewController = new MessageViewController(AppSharedStrings.FailMessageTitle, failedMessage);
 				MessageViewController.Present(messageViewController, ViewPresentation.Immediate);
 			}
		}
		
		/// <summary>
		/// The quest list is filtered first, so the empty check sees the current quests. An empty
		/// list shows a no-quest message instead of the quest view.
		/// </summary>
		public void OpenQuestDialog()
		{
			VisibleQuestList.Instance.FilterCurrentQuestList();
			
			List<IQuest> visibleQuestList = VisibleQuestList.Instance.QuestList;
			if (visibleQuestList.Count > 0)
			{
				QuestUIManager.Instance.PresentQuestViewController(QuestArrowModel.CurrentQuestId);
			}
			else
			{
				var messageViewController = new MessageViewController(AppSharedStrings.QuestNoQuestHeader, AppSharedStrings.QuestNoQuestMessage);
				MessageViewController.Present(messageViewController, ViewPresentation.Immediate);
			}
		}
		
		public void OpenStarRatingDialog()
		{
			StarRatingViewController.Present(new StarRatingViewController(), ViewPresentation.Immediate);
		}
		
		/// <summary>
		/// Does nothing when no value pack data is loaded.
		/// </summary>
		public void OpenValuePackDialog()
		{
			if (!HasValuePack)
			{
				return;
			}
			ValuePackViewController.Present(new ValuePackViewController(ValuePack.Instance.ValuePackItems), ViewPresentation.Immediate);
		}
		
		private bool IsSocialConnected
		{
			get
			{
				return FacebookHelper.Instance.IsConnected;
			}
		}
		
		private bool IsFacebookSupported
		{
			get
			{
				return AppConstants.Instance.IsFacebookSupported;
			}
		}
		
		public bool ShouldDisplayMessageCenter
		{
			get
			{
				return IsFacebookSupported && IsSocialConnected;
			}
		}
		
		public bool ShouldDisplayMessageCenterNotification
		{
			get
			{
				return ShouldDisplayMessageCenter && SocialNotificationCount > 0;
			}
		}
		
		public int MessageCenterCount
		{
			get
			{
				return SocialNotificationCount;
			}
		}
		
		public bool ShouldDisplaySocialConnectedWithoutReward
		{
			get
			{
	 			// Checked first, so the with-reward and without-reward prompts never both return
	 			// true.
	 			if (ShouldDisplaySocialConnectedWithReward)
	 			{
		 			return false;
	 			}
	 			else
	 			{
		 			return IsFacebookSupported && !IsSocialConnected;
	 			}
			}
		}
		
		public bool ShouldDisplaySocialConnectedWithReward
		{
			get
			{
				// Both prompts need Facebook support and no connection. The reward prompt also
				// needs the current time to be before FBHUDDismissTime.
				return IsFacebookSupported && !IsSocialConnected && TimeUtils.Now < Singleton<FacebookUserInfo>.Instance.FBHUDDismissTime;
			}
		}
		
		public bool HasValuePack
		{
			get
			{
				return ValuePack.Instance.HasData();
			}
		}
		
		public long ValuePackRemainingTime
		{
			get
			{
				// Returns 0 when there is no pack or when EndTime is 0. Otherwise it returns
				// EndTime minus now, which goes negative once EndTime has passed: an EndTime of
				// 1000 and a now of 1200 give -200.
				if (!HasValuePack || ValuePack.Instance.EndTime == 0)
				{
					return 0;
				}
				return ValuePack.Instance.EndTime - TimeUtils.Now;
			}
		}
		
		public bool HasLimitedTimeEvent
		{
			get
			{
				return _featuredButtonManager.HasFeaturedButton;
			}
		}
		
		public long LimitedTimeEventRemainingTime
		{
			get
			{
				if (!HasLimitedTimeEvent)
				{
					return 0;
				}
				return _featuredButtonManager.CurrentTimeRemaining;
			}
		}
		
		public int CashAmount
		{
			get
			{
				return UserInfo.Instance.DisplayCash;
			}
		}
		
		public int FavorAmount
		{
			get
			{
				return UserInfo.Instance.DisplayFavorAmount;
			}
		}
		
		public int ExtraCurrency1Amount
		{
			get
			{
				return 10;
			}
		}
		
		public int ExtraCurrency2Amount
		{
			get
			{
				return 10;
			}
		}
		
		public int ExtraCurrency3Amount
		{
			get
			{
				return 10;
			}
		}
		
		public int Experience
		{
			get
			{
				return UserInfo.Instance.DisplayExperience;
			}
		}
		
		public float ExperienceProgress
		{
			get
			{
				return LevelScheduleManager.Instance.GetExperiencePercentage(Level, Experience);
			}
		}
		
		public int SocialAmount
		{
			get
			{
				return AppUserInfo.Instance.SocialPoint;
			}
		}
		
		public int SocialMax
		{
			get
			{
				return AppConstants.Instance.SocialPointsCap;
			}
		}
		
		public int Level
		{
			get
			{
				return UserInfo.Instance.Level;
			}
		}
		
		public string CurrentState
		{
			get
			{
				// Null when no HUDStack instance exists; otherwise the name of the current state's
				// enum value.
				if (HUDStack.Instance != null)
				{
					return HUDStack.Instance.CurrentState.ToString();
				}
				return null;
			}
		}
		
		public string CurrentFeaturedHUDButtonImage
		{
			get
			{
				return _featuredButtonManager.CurrentButtonImageName;
			}
		}
		
		public void CurrentFeaturedHUDButtonAction()
		{
			_featuredButtonManager.CurrentButtonAction();
		}
		
		/// <summary>
		/// Returns the cached count unless it is stale. Otherwise it recounts the IsNewInStore
		/// items in every category slot from index 1 up; with three slots, slots 1 and 2 are
		/// counted. The result, even 0, stays cached until SetDirty is called.
		/// </summary>
		public int GetUnviewedUnlockedItems()
		{
			if (!IsDirty())
			{
				return _newItemCount;
			}

			_newItemCount = 0;
			// Skip slot 0
			for (int i = 1; i < AppCategorySlotList.Instance.AppCategorySlots.Count; i++)
			{
				foreach (AppItemMessage item in AppCategorySlotList.Instance.GetShopItemsForCategorySlot(i))
				{
					if (item.IsNewInStore)
					{
						_newItemCount++;
					}
				}
			}

			return _newItemCount;
		}

		public void SetDirty()
		{
			_newItemCount = -1;
		}
		
		public bool IsDirty()
		{
			return _newItemCount == -1;
		}

		/// <summary>
		/// Seeing items changes the count, so it is marked stale before Configure reads it again.
		/// </summary>
		private void HandleNewItemsInStoreMarkedSeen(int categoryId, int newItemsSeen)
		{
			SetDirty();
			_hudView.Configure(this);
		}
		
		/// <summary>
		/// Computed lazily as the gifting model's accept-and-resend entries plus its request
		/// entries, then cached. The model is queried again only while the field has no value.
		/// </summary>
		private int SocialNotificationCount
		{
			get
			{
				if (!_socialNotificationCount.HasValue)
				{
					_socialNotificationCount = FBGiftingModel.Instance.AcceptAndResendGiftEntries().Count + FBGiftingModel.Instance.RequestEntries().Count;
				}
				return _socialNotificationCount.Value;
			}
		}
		
		// Limited Time Featured Quests
		private void AddFeaturedButton(IQuest quest)
		{
			_featuredButtonManager.Add(new QuestFeaturedButtonDescriptor(quest.Id, quest.GetData().icon));
		}
		
		/// <summary>
		/// The descriptor built here carries only the quest id.
		/// QuestFeaturedButtonDescriptor.Equals compares quest ids alone, so it equals the
		/// descriptor added for the same quest.
		/// </summary>
		private void RemoveFeaturedButton(IQuest quest)
		{
			_featuredButtonManager.Remove(new QuestFeaturedButtonDescriptor(quest.Id));
		}
		
		private bool IsQuestLTFeatured(IQuest quest)
		{
			return quest.IsFeatured && quest.IsTimeDependent;
		}
		
		/// <summary>
		/// Creates a fresh manager and adds a button for each featured, time-dependent quest that
		/// is already visible. OnQuestStarted adds buttons only for quests that start after
		/// subscription.
		/// </summary>
		private void InitializedFeaturedButton()
		{
			_featuredButtonManager = new FeaturedButtonManager();
			
			List<IQuest> questList = VisibleQuestList.Instance.QuestList;
			for (int i = 0; i < questList.Count; i++)
			{
				if (IsQuestLTFeatured(questList[i]))
				{
					AddFeaturedButton(questList[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Featured-button entry for one quest. Equals and CompareTo use only the quest id.
	/// </summary>
	public class QuestFeaturedButtonDescriptor : IFeaturedButtonDescriptor
	{
		IQuest _quest;
		int _questId;
		string _imageName;
		
		/// <summary>
		/// The quest is looked up once here. If the lookup returns null, TimeRemaining reports 0.
		/// </summary>
		public QuestFeaturedButtonDescriptor(int questId, string imageName = "")
		{
			_questId = questId;
			_imageName = imageName;
			_quest = Singleton<QuestManager>.Instance.LoadQuestById(questId);
		}
		
		public void ButtonAction()
		{
			QuestUIManager.Instance.PresentQuestViewController(_questId);
		}
		
		public string ButtonImageName
		{
			get
			{
				return _imageName;
			}
		}
		
		public long TimeRemaining
		{
			get
			{
				if (_quest == null)
				{
					return 0;
				}
				return _quest.GetTimeRemaining();
			}
		}
		
		/// <summary>
		/// Orders descriptors by quest id. Any object that is not a QuestFeaturedButtonDescriptor
		/// compares as equal and returns 0.
		/// </summary>
		public int CompareTo(object obj)
		{
			QuestFeaturedButtonDescriptor descriptor = obj as QuestFeaturedButtonDescriptor;
			if(descriptor != null)
			{
				return _questId.CompareTo(descriptor._questId);
			}
			return 0;
		}
		
		public bool Equals(IFeaturedButtonDescriptor other)
		{
			QuestFeaturedButtonDescriptor descriptor = other as QuestFeaturedButtonDescriptor;
			return descriptor != null && _questId == descriptor._questId;
		}
	}
}
