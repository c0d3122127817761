using Belsavel.Core;
using Belsavel.UI;
using UnityEngine;

namespace Belsavel.Social
{
	/// <summary>
	/// The social screen: what waits first, all selected at first — the gifts friends sent, to
	/// accept; else their requests, to send them gifts; else the friends who play, to ask for
	/// social points. Its button acts on the selected rows; it closes when the list says so.
	/// </summary>
	public class SocialViewController : ISocialViewDataSource, IViewEventSubscriber, IViewDismissSubscriber
	{
		private const string kPrefabName = "SocialDialog";

		private ISocialCollectionDataSource _list = WaitingList();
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

		private static ISocialCollectionDataSource WaitingList()
		{
			var gifts = new SocialGiftsCollectionDataSource();
			if (gifts.GetElementsCount() > 0)
			{
				return gifts;
			}
			var requests = new SocialRequestsCollectionDataSource();
			return requests.GetElementsCount() > 0 ? requests : new SocialFriendsCollectionDataSource();
		}

		public string ExecuteButtonText
		{
			get { return _list.ExecuteButtonText; }
		}

		public void PresentCollectionViewController(SocialItemCollectionView collectionView)
		{
			_collectionViewController = new SocialItemCollectionViewController(collectionView, this);
			_collectionViewController.UpdateCollectionDelegate(_list);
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
				_list = WaitingList();
				_dialog.GetComponent<SocialView>().Configure(this);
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
