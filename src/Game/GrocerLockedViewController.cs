/*
 * Shows that a grocer is still locked. LockedView fills its header, message, guide name, job and
 * picture, and a level-met marker from any ILockedViewDataSource; GrocerLockedViewController is
 * that source for one grocer, reading the name and minimum level from the grocer's item. Present
 * queues ShowView with the presentation manager, and ShowView builds the "LockedDialog" dialog,
 * configures its LockedView with the controller and subscribes the controller to its events. The
 * close button hides the dialog through the controller; on dismiss the controller takes ShowView
 * off the manager and unsubscribes.
 */
using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Belsavel.Game
{
	public class LockedView : MonoBehaviour, IConfigurable<ILockedViewDataSource>
	{
		[SerializeField]
		private FontController _headerLabel;
		[SerializeField]
		private FontController _messageLabel;
		[SerializeField]
		private FontController _guideNameLabel;
		[SerializeField]
		private FontController _guideJobLabel;
		[SerializeField]
		private Image _guideImage;
		[SerializeField]
		private GameObject _levelRequirementMet;

		/// <summary>
		/// Kept for the close button; it is only set by Configure, so Configure has to run before
		/// OnClosePressed.
		/// </summary>
		private ILockedViewDataSource _dataSource;

		public void Configure(ILockedViewDataSource dataSource)
		{
			_dataSource = dataSource;
			_headerLabel.text = dataSource.LockedMessageHeader;
			_messageLabel.text = dataSource.LockedMessage;
			_guideNameLabel.text = dataSource.GuideName;
			_guideJobLabel.text = dataSource.GuideJobName;
			_guideImage.AsyncLoadSprite(dataSource.GuideThumbnail);
			// The marker shows only once the player's level has reached the grocer's MinLevel.
			_levelRequirementMet.SetActive(dataSource.IsLevelRequirementMet);
		}

		public void OnClosePressed()
		{
			_dataSource.OnCloseDialog();
		}
	}

	/// <summary>
	/// Tells at which level the grocer opens, from the guide.
	/// </summary>
	public class GrocerLockedViewController : IViewEventSubscriber, IViewDismissSubscriber, ILockedViewDataSource
	{
		/// <summary>
		/// The same guide, job and picture are shown for every grocer.
		/// </summary>
		private const string kGuideName = "Sam";
		private const string kGuideJobName = "Baker";
		private const string kGuideThumbnail = "guide_sam_thumb.png";

		private readonly GrocerShopBehaviour _grocer;
		private Dialog _dialog;

		public GrocerLockedViewController(GrocerShopBehaviour grocer)
		{
			_grocer = grocer;
		}

		public string LockedMessageHeader { get { return _grocer.ItemMessage.BaseItem.name; } }

		/// <summary>
		/// The shared format string gets the grocer's name as its first argument and MinLevel as
		/// its second.
		/// </summary>
		public string LockedMessage { get { return string.Format(AppSharedStrings.ItemLockedMessageFormat, LockedMessageHeader, MinLevel); } }

		public string GuideName { get { return kGuideName; } }

		public string GuideThumbnail { get { return kGuideThumbnail; } }

		public string GuideJobName { get { return kGuideJobName; } }

		/// <summary>
		/// Grocers have no expansion requirement: it is reported absent, its counts are zero and it
		/// always reads as met.
		/// </summary>
		public bool HasExpansionRequirement { get { return false; } }

		public int MinExpansion { get { return 0; } }

		public int UserExpansionCount { get { return 0; } }

		public bool IsExpansionRequirementMet { get { return true; } }

		public int MinLevel { get { return _grocer.ItemMessage.MinLevel; } }

		/// <summary>
		/// Read when asked, so it follows the player's current level; at level 5 with MinLevel 5 it
		/// is true.
		/// </summary>
		public bool IsLevelRequirementMet { get { return UserInfo.Instance.Level >= MinLevel; } }

		public static void Present(GrocerLockedViewController controller, ViewPresentation type)
		{
			// ShowView is queued rather than called, so the dialog opens when the manager runs it;
			// OnViewDismiss removes the same delegate.
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			// The dialog is kept so that closing and unsubscribing can reach it later.
			ViewManagerRegistry.MainViewManager.Create<Dialog>("LockedDialog", dialog => {
				_dialog = dialog;
				dialog.GetComponent<LockedView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public void OnCloseDialog()
		{
			_dialog.Hide();
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
