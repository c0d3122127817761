using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Social
{
	/// <summary>
	/// The social screen: the gifts friends sent, all selected at first, accepted with its button;
	/// it closes when the button's rows are done with.
	/// </summary>
	public class SocialViewController : ISocialViewDataSource, IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "SocialDialog";

		private SocialGiftsCollectionDataSource _gifts = new SocialGiftsCollectionDataSource();
		private SocialItemCollectionViewController _collectionViewController;
		private Dialog _dialog;

		public static void Present(SocialViewController controller, ViewPresentation type)
		{
			Singleton<ViewPresentationManager>.Instance.Push(controller.ShowView, type, 0f);
		}

		private void ShowView()
		{
			ViewManagerRegistry.MainViewManager.Create<Dialog>(kPrefabName, dialog => {
				_dialog = dialog;
				Singleton<HUDStack>.Instance.Push(HUDStack.State.Hidden);
				dialog.GetComponent<SocialView>().Configure(this);
				dialog.GetOrAddComponent<AndroidBackDefaultHideBehavior>();
				dialog.SubscribeToViewEvents(this);
				dialog.Show();
			});
		}

		public string ExecuteButtonText
		{
			get { return _gifts.ExecuteButtonText; }
		}

		public void PresentCollectionViewController(SocialItemCollectionView collectionView)
		{
			_collectionViewController = new SocialItemCollectionViewController(collectionView, this);
			_collectionViewController.UpdateCollectionDelegate(_gifts);
			SocialItemCollectionViewController.Present(_collectionViewController);
		}

		public void OnClosePressed()
		{
			_dialog.Hide();
		}

		/// <summary>
		/// The view sets its toggle as it is configured, before the list is shown; that selects
		/// nothing.
		/// </summary>
		public void OnToggle(bool toggleOn)
		{
			if (_collectionViewController != null)
			{
				_collectionViewController.SelectAll(toggleOn);
			}
		}

		/// <summary>
		/// Accepted gifts leave the list; the screen closes where the list says so.
		/// </summary>
		public void OnExecuteButtonPressed()
		{
			var flow = _collectionViewController.ExecuteOnSelection();
			if (flow == SocialViewFlow.SocialViewDismiss)
			{
				_dialog.Hide();
			}
			else if (flow == SocialViewFlow.SocialViewContinue)
			{
				_gifts = new SocialGiftsCollectionDataSource();
				PresentCollectionViewController(_dialog.GetComponent<SocialView>().GetComponentInChildren<SocialItemCollectionView>());
			}
		}

		public void UpdateSelectAll(bool toggleOn)
		{
			_dialog.GetComponent<SocialView>().UpdateSelectAll(toggleOn);
		}

		public void OnViewDismiss(GameObject view)
		{
			Singleton<HUDStack>.Instance.Remove(HUDStack.State.Hidden);
			Singleton<ViewPresentationManager>.Instance.Remove(ShowView);
			_dialog.UnsubscribeToViewEvents(this);
		}
	}
}
